-- The SelviVo site (005) and the LocalApp login (018) read their accounts from useraccount: the name, the password
-- and the role are its first three columns. The login dialog looks the name up as Username, the site as User: User
-- is the same value under the site's name.
CREATE TABLE IF NOT EXISTS useraccount (
  Username VARCHAR(50) NOT NULL PRIMARY KEY,
  Password VARCHAR(50) NOT NULL,
  Role VARCHAR(20) NOT NULL,
  `User` VARCHAR(50) AS (Username) VIRTUAL
);
