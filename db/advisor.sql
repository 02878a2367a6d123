-- An advisor's own database, written for MariaDB: SQL Server does not run on these machines and MariaDB
-- stands in for it. db/start.sh loads it, with its sample data, into each sample advisor's database.

CREATE TABLE RM (RMID INT PRIMARY KEY, RMName VARCHAR(100), MobileNo VARCHAR(20), EmailID VARCHAR(70));

CREATE TABLE ClientGroup (
  groupID BIGINT PRIMARY KEY,
  GroupName VARCHAR(100),
  AdvisorName VARCHAR(100),
  RMID INT,
  IsAllow VARCHAR(1),
  IsMobiAccess VARCHAR(1),
  WMPRO INT,
  StartDate DATETIME,
  ModiOn DATETIME NOT NULL,
  GCMID VARCHAR(200),
  APNSID VARCHAR(200)
);

CREATE TABLE ClientLogin (loginID VARCHAR(75) PRIMARY KEY, password VARCHAR(50) NOT NULL, groupID BIGINT NOT NULL);

CREATE TABLE AppVersion (AppType INT PRIMARY KEY, AndroidVersion VARCHAR(20), IOSVersion VARCHAR(20));

DELIMITER //

CREATE PROCEDURE spWEValidateLogin(IN loginID VARCHAR(75), IN password VARCHAR(50), OUT groupID BIGINT,
  IN LoginType VARCHAR(1), OUT ISAllow VARCHAR(1), OUT IsMobiAccess VARCHAR(1))
BEGIN
  SELECT l.groupID, g.IsAllow, g.IsMobiAccess INTO groupID, ISAllow, IsMobiAccess
  FROM ClientLogin l JOIN ClientGroup g ON g.groupID = l.groupID
  WHERE l.loginID = loginID AND l.password = password;
END //

CREATE PROCEDURE spGetSupportDetailByGroupID(IN groupID INT, IN ifaID INT)
BEGIN
  SELECT g.AdvisorName, r.RMName, r.MobileNo, r.EmailID
  FROM ClientGroup g LEFT JOIN RM r ON r.RMID = g.RMID
  WHERE g.groupID = groupID;
END //

CREATE PROCEDURE spWEValidateGroup(IN groupID INT, IN ifaID INT, OUT isValid BOOLEAN, OUT isdate DATETIME,
  IN LogiType VARCHAR(1), OUT IsAllow VARCHAR(1), OUT IsMobiAccess VARCHAR(1), OUT WMPRO VARCHAR(1),
  OUT StartDate DATETIME)
BEGIN
  SET isValid = FALSE;
  SELECT TRUE, g.ModiOn, g.IsAllow, g.IsMobiAccess, g.WMPRO, g.StartDate
  INTO isValid, isdate, IsAllow, IsMobiAccess, WMPRO, StartDate
  FROM ClientGroup g WHERE g.groupID = groupID;
END //

CREATE PROCEDURE spAppVersion(IN ifaID INT, IN type INT)
BEGIN
  SELECT v.AndroidVersion, v.IOSVersion FROM AppVersion v WHERE v.AppType = type;
END //

CREATE PROCEDURE spUpdateMobiAppGCMID(IN grouID INT, IN gcmID VARCHAR(200), IN apnsID VARCHAR(200))
BEGIN
  UPDATE ClientGroup g SET g.GCMID = gcmID, g.APNSID = apnsID WHERE g.groupID = grouID;
END //

DELIMITER ;

-- Sample data. password is what AuthenticationDAL.EncryptPassword makes of Client@123 and Family@456.
INSERT INTO RM VALUES (1, 'Ravi Kumar', '9811111111', 'ravi.kumar@example.com');
INSERT INTO ClientGroup VALUES
 (5001, 'Sharma Family', NULL, 1, 'Y', 'Y', 1, '2025-04-01', '2026-11-01 08:00:00', NULL, NULL),
 (5002, 'Iyer Family', 'Neha Iyer', 1, 'N', 'Y', 0, NULL, '2026-09-15 12:00:00', NULL, NULL);
INSERT INTO ClientLogin VALUES
 ('sharma@example.com', 'JRm8V/dtC0bd5AcYyQJ4tg==', 5001),
 ('iyer@example.com', 'D4YSNTFwBjohvJfZMmrrDw==', 5002);
INSERT INTO AppVersion VALUES (1, '3.1.0', '3.1.2'), (2, '2.8.0', '2.8.4');
