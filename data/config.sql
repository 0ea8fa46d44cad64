-- The game's tables, loaded into an in-memory SQLite database at start.

-- login: texts of the error codes the login gate and the connector answer
CREATE TABLE ErrorCode (Id INTEGER, Language TEXT, Text TEXT, PRIMARY KEY (Id, Language));
INSERT INTO ErrorCode VALUES
(201, 'Chinese', '账号为空，请重新登录'), (201, 'English', 'No account: please log in again'),
(202, 'Chinese', '登录已失效，请重新登录'), (202, 'English', 'The login has expired: please log in again'),
(203, 'Chinese', '客户端版本过旧，请更新'), (203, 'English', 'This version is too old: please update');
