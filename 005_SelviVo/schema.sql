-- The SelviVo site (005) and the LocalApp login (018) read their accounts from useraccount: the name, the password
-- and the role are its first three columns. The login dialog looks the name up as Username, the site as User: User
-- is the same value under the site's name.
CREATE TABLE IF NOT EXISTS useraccount (
  Username VARCHAR(50) NOT NULL PRIMARY KEY,
  Password VARCHAR(50) NOT NULL,
  Role VARCHAR(20) NOT NULL,
  `User` VARCHAR(50) AS (Username) VIRTUAL
);

-- The logs of the 16 lines, two sensors each: line<n> holds sensors 2n-1 and 2n, one row per reading time. The
-- report pages (baocao, baocao_ID1) list and download the rows between two times.
CREATE TABLE IF NOT EXISTS line1 (`DateTime` DATETIME NOT NULL, Temp_Sensor1 DOUBLE, Humi_Sensor1 DOUBLE, Temp_Sensor2 DOUBLE, Humi_Sensor2 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line2 (`DateTime` DATETIME NOT NULL, Temp_Sensor3 DOUBLE, Humi_Sensor3 DOUBLE, Temp_Sensor4 DOUBLE, Humi_Sensor4 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line3 (`DateTime` DATETIME NOT NULL, Temp_Sensor5 DOUBLE, Humi_Sensor5 DOUBLE, Temp_Sensor6 DOUBLE, Humi_Sensor6 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line4 (`DateTime` DATETIME NOT NULL, Temp_Sensor7 DOUBLE, Humi_Sensor7 DOUBLE, Temp_Sensor8 DOUBLE, Humi_Sensor8 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line5 (`DateTime` DATETIME NOT NULL, Temp_Sensor9 DOUBLE, Humi_Sensor9 DOUBLE, Temp_Sensor10 DOUBLE, Humi_Sensor10 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line6 (`DateTime` DATETIME NOT NULL, Temp_Sensor11 DOUBLE, Humi_Sensor11 DOUBLE, Temp_Sensor12 DOUBLE, Humi_Sensor12 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line7 (`DateTime` DATETIME NOT NULL, Temp_Sensor13 DOUBLE, Humi_Sensor13 DOUBLE, Temp_Sensor14 DOUBLE, Humi_Sensor14 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line8 (`DateTime` DATETIME NOT NULL, Temp_Sensor15 DOUBLE, Humi_Sensor15 DOUBLE, Temp_Sensor16 DOUBLE, Humi_Sensor16 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line9 (`DateTime` DATETIME NOT NULL, Temp_Sensor17 DOUBLE, Humi_Sensor17 DOUBLE, Temp_Sensor18 DOUBLE, Humi_Sensor18 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line10 (`DateTime` DATETIME NOT NULL, Temp_Sensor19 DOUBLE, Humi_Sensor19 DOUBLE, Temp_Sensor20 DOUBLE, Humi_Sensor20 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line11 (`DateTime` DATETIME NOT NULL, Temp_Sensor21 DOUBLE, Humi_Sensor21 DOUBLE, Temp_Sensor22 DOUBLE, Humi_Sensor22 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line12 (`DateTime` DATETIME NOT NULL, Temp_Sensor23 DOUBLE, Humi_Sensor23 DOUBLE, Temp_Sensor24 DOUBLE, Humi_Sensor24 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line13 (`DateTime` DATETIME NOT NULL, Temp_Sensor25 DOUBLE, Humi_Sensor25 DOUBLE, Temp_Sensor26 DOUBLE, Humi_Sensor26 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line14 (`DateTime` DATETIME NOT NULL, Temp_Sensor27 DOUBLE, Humi_Sensor27 DOUBLE, Temp_Sensor28 DOUBLE, Humi_Sensor28 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line15 (`DateTime` DATETIME NOT NULL, Temp_Sensor29 DOUBLE, Humi_Sensor29 DOUBLE, Temp_Sensor30 DOUBLE, Humi_Sensor30 DOUBLE, KEY (`DateTime`));
CREATE TABLE IF NOT EXISTS line16 (`DateTime` DATETIME NOT NULL, Temp_Sensor31 DOUBLE, Humi_Sensor31 DOUBLE, Temp_Sensor32 DOUBLE, Humi_Sensor32 DOUBLE, KEY (`DateTime`));
