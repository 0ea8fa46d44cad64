-- The game's tables, loaded into an in-memory SQLite database at start.

-- campaign map
CREATE TABLE Miscellaneous (Id INTEGER PRIMARY KEY, Value INTEGER);
-- 23: chapter count; 24: highest level number of a difficulty.
INSERT INTO Miscellaneous VALUES (23, 4), (24, 12);
-- Level n is copy n in difficulty 1 and 20000 + n, 30000 + n in difficulty 2 and 3; three a chapter, the last a boss.
CREATE TABLE CopiesDB (Id INTEGER PRIMARY KEY, DupChap INTEGER, DupDiff INTEGER, CopiesType INTEGER);
INSERT INTO CopiesDB VALUES
(1, 1, 1, 0), (2, 1, 1, 0), (3, 1, 1, 1), (4, 2, 1, 0), (5, 2, 1, 0), (6, 2, 1, 1), (7, 3, 1, 0), (8, 3, 1, 0), (9, 3, 1, 1), (10, 4, 1, 0), (11, 4, 1, 0), (12, 4, 1, 1),
(20001, 1, 2, 0), (20002, 1, 2, 0), (20003, 1, 2, 1), (20004, 2, 2, 0), (20005, 2, 2, 0), (20006, 2, 2, 1), (20007, 3, 2, 0), (20008, 3, 2, 0), (20009, 3, 2, 1), (20010, 4, 2, 0), (20011, 4, 2, 0), (20012, 4, 2, 1),
(30001, 1, 3, 0), (30002, 1, 3, 0), (30003, 1, 3, 1), (30004, 2, 3, 0), (30005, 2, 3, 0), (30006, 2, 3, 1), (30007, 3, 3, 0), (30008, 3, 3, 0), (30009, 3, 3, 1), (30010, 4, 3, 0), (30011, 4, 3, 0), (30012, 4, 3, 1);

-- per-language layout: a child's font size (Type 0), sprite width (1) or local Y (2) in a prefab
CREATE TABLE LangageStructDB (Prefab TEXT, Language TEXT, Name TEXT, Type INTEGER, Value INTEGER);
INSERT INTO LangageStructDB VALUES ('BuyLotteryTipView', 'English', 'Title', 0, 20), ('BuyLotteryTipView', 'English', 'Content', 0, 18),
('BuyLotteryTipView', 'English', 'Icon', 1, 120), ('BuyLotteryTipView', 'English', 'Price', 2, -40);
-- Platform SDK: the operators' product codes for SMS payment (operator, goods type, goods id)
CREATE TABLE SDKShopCode (Operators TEXT, GoodsType INTEGER, GoodsId TEXT, Code TEXT);
INSERT INTO SDKShopCode VALUES
    ('migu', 1, '1', '30000001'), ('migu', 1, '2', '30000002'),
    ('unipay', 1, '1', '001'), ('unipay', 1, '2', '002'),
    ('dianxin', 1, '1', 'TOOL1'), ('dianxin', 1, '2', 'TOOL2');
-- login: texts of the error codes the login gate and the connector answer
CREATE TABLE ErrorCode (Id INTEGER, Language TEXT, Text TEXT, PRIMARY KEY (Id, Language));
INSERT INTO ErrorCode VALUES
(201, 'Chinese', '账号为空，请重新登录'), (201, 'English', 'No account: please log in again'),
(202, 'Chinese', '登录已失效，请重新登录'), (202, 'English', 'The login has expired: please log in again'),
(203, 'Chinese', '客户端版本过旧，请更新'), (203, 'English', 'This version is too old: please update');
-- script requests: texts of the error codes the connector's script routes answer
INSERT INTO ErrorCode VALUES
(301, 'Chinese', '钻石不足'), (301, 'English', 'Not enough diamonds'),
(302, 'Chinese', '金币不足'), (302, 'English', 'Not enough gold'),
(303, 'Chinese', '现在不能这样做'), (303, 'English', 'This cannot be done now'),
(304, 'Chinese', '没有找到'), (304, 'English', 'Not found');
-- lottery and seven-day login reward
-- Draws: Type 0 soldiers, 1 equipment; Time draws a day (-1 no limit); Countdown seconds between free draws; CostType 2 diamonds, 3 gold.
CREATE TABLE LotteryBaseDB (Id INTEGER PRIMARY KEY, Name TEXT, SN INTEGER, Open INTEGER, Type INTEGER, Time INTEGER, Quantity INTEGER,
    Countdown INTEGER, CostType INTEGER, Cost INTEGER, DiscCost INTEGER);
INSERT INTO LotteryBaseDB VALUES
(1, 'Friend Summon', 1, 1, 0, 5, 1, 0, 3, 10, 0), (2, 'Gold Summon', 3, 1, 0, 5, 1, 600, 3, 100, 0),
(3, 'Gold Summon x10', 4, 1, 0, -1, 10, 0, 3, 900, 0), (4, 'Diamond Summon', 1, 1, 0, -1, 1, 86400, 2, 50, 0),
(5, 'Diamond Summon x10', 2, 1, 0, -1, 10, 0, 2, 500, 450), (6, 'Legend Summon', 5, 0, 0, -1, 1, 0, 2, 1000, 0),
(7, 'Friend Forge', 1, 1, 1, 5, 1, 0, 3, 10, 0), (8, 'Gold Forge', 2, 1, 1, 5, 1, 600, 3, 100, 0),
(10, 'Diamond Forge', 1, 1, 1, -1, 1, 86400, 2, 50, 0);
CREATE TABLE EquipmentDataDB (Id INTEGER PRIMARY KEY, Name TEXT, Icon TEXT, Star INTEGER, Attributes1 TEXT, Attributes2 TEXT,
    Attributes3 TEXT, Value1 REAL, Value2 REAL, Value3 REAL);
INSERT INTO EquipmentDataDB VALUES (1, 'Iron Sword', '1', 3, 'Atk', 'Crit', 'CritHurt', 120, 0.125, 0.5), (2, 'Oak Shield', '2', 2, 'HP', '-1', 'Dodge', 300, 0, 0.05);
CREATE TABLE SoldierModel (Id INTEGER PRIMARY KEY, Skl TEXT, Grade INTEGER);
INSERT INTO SoldierModel VALUES (1, 'swordsman', 1), (2, 'archer', 1), (3, 'mage', 2);
CREATE TABLE SoldierBase (Id INTEGER PRIMARY KEY, Name TEXT, Star INTEGER, ModelId INTEGER);
INSERT INTO SoldierBase VALUES (101, 'Swordsman', 3, 1), (102, 'Archer', 2, 2), (103, 'Mage', 4, 3);
CREATE TABLE PropSkill (Id INTEGER PRIMARY KEY, Name TEXT);
INSERT INTO PropSkill VALUES (1, 'Fireball');
CREATE TABLE ItemInfoData (Id INTEGER PRIMARY KEY, Name TEXT, Icon TEXT, AtlasName TEXT, Star INTEGER);
INSERT INTO ItemInfoData VALUES (1, 'Stamina Potion', 'Item_1', 'Item', 2), (2, 'Sweep Chest', 'Chest_1', 'Item', 1);
INSERT INTO ErrorCode VALUES
(305, 'Chinese', '该抽奖未开放'), (305, 'English', 'This draw is not open'),
(306, 'Chinese', '货币不足'), (306, 'English', 'Not enough currency for this draw'),
(307, 'Chinese', '今日次数已用完'), (307, 'English', 'No draws left today'),
(308, 'Chinese', '阵灵数量已达上限'), (308, 'English', 'Too many soldiers: 250 at most'),
(311, 'Chinese', '尚未达到领取天数'), (311, 'English', 'This day''s reward is not reached yet'),
(312, 'Chinese', '奖励已领取'), (312, 'English', 'This reward has already been claimed');
-- script helper (LuaHelper)
-- Words shielded in chat and refused in names; the character ranges a name may hold; the drops shown for a
-- stage; the player level at which a game system opens.
CREATE TABLE ShieldWord (Word TEXT PRIMARY KEY);
INSERT INTO ShieldWord VALUES ('fuck'), ('shit'), ('傻瓜'), ('GM');
CREATE TABLE NameChar (First TEXT, Last TEXT);
INSERT INTO NameChar VALUES ('0', '9'), ('A', 'Z'), ('a', 'z'), ('_', '_'), ('一', '龥');
CREATE TABLE CopiesItem (Id INTEGER PRIMARY KEY, StageId INTEGER);
INSERT INTO CopiesItem VALUES (1, 1), (2, 1), (3, 2), (4, 1), (5, 1);
CREATE TABLE SystemOpen (Id INTEGER PRIMARY KEY, Level INTEGER);
INSERT INTO SystemOpen VALUES (1, 1), (2, 10), (3, 20);
