-- The game's tables, loaded into an in-memory SQLite database at start.

-- Platform SDK: the operators' product codes for SMS payment (operator, goods type, goods id)
CREATE TABLE SDKShopCode (Operators TEXT, GoodsType INTEGER, GoodsId TEXT, Code TEXT);
INSERT INTO SDKShopCode VALUES
    ('migu', 1, '1', '30000001'), ('migu', 1, '2', '30000002'),
    ('unipay', 1, '1', '001'), ('unipay', 1, '2', '002'),
    ('dianxin', 1, '1', 'TOOL1'), ('dianxin', 1, '2', 'TOOL2');
