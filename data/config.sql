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
