-- WMAdmin, the admin database of the back end, written for MariaDB: SQL Server does not run on these
-- machines and MariaDB stands in for it. db/start.sh loads it, with its sample data, into WMAdmin.

CREATE TABLE IFAMaster (
  IFAID INT PRIMARY KEY,
  FullName VARCHAR(100),
  EmaiID VARCHAR(70) NOT NULL,
  IFADBName VARCHAR(100) NOT NULL,
  MobiNumb VARCHAR(20),
  MobiNo VARCHAR(20),
  SubEmailID VARCHAR(70),
  MarqueeText VARCHAR(500),
  SplashLogo BLOB,
  HomeLogo BLOB,
  InnerLogo BLOB,
  bannerLogo BLOB,
  bannerLink VARCHAR(200),
  isAdvanceNL VARCHAR(1),
  AllowRedeem VARCHAR(1),
  IsCashFlow BOOLEAN,
  EcrMagiURL VARCHAR(200),
  WEDomaNameFUll VARCHAR(200),
  ModiOn DATETIME,
  IsInsu BOOLEAN NOT NULL,
  ThemeType INT,
  SIPCalcIDs VARCHAR(500),
  MobiWidgIDs VARCHAR(500),
  HomePageHtml TEXT,
  PassAuthencation VARCHAR(1),
  Playstorelink VARCHAR(200),
  Appstorelink VARCHAR(200),
  IsOnboarding VARCHAR(1),
  IsEnterprise INT,
  IsBuyNow INT,
  WMPRO INT,
  StarDate DATETIME
);

CREATE TABLE IFALicense (IFAID INT NOT NULL, LicenseType VARCHAR(20), ValidFrom DATE);
CREATE TABLE IFAAddon (IFAID INT NOT NULL, AddonID INT NOT NULL);
CREATE TABLE IFASubscription (IFAID INT NOT NULL, SubscriptionExpiry DATE, SubscriptionGraceDays INT);
CREATE TABLE ThemeImages (theme_id INT NOT NULL, wid_id VARCHAR(10) NOT NULL, wid_image BLOB);

CREATE TABLE MyWealthDemoRegiLog (
  LogID INT AUTO_INCREMENT PRIMARY KEY,
  FullName VARCHAR(200),
  EmaiID VARCHAR(70),
  MobiNo VARCHAR(25),
  PinCode VARCHAR(10),
  OTP VARCHAR(10),
  ActiDate DATETIME,
  GCMID VARCHAR(200),
  ShowInteDate DATETIME
);

DELIMITER //

CREATE PROCEDURE spGetIFADetails(IN mobilNo VARCHAR(20))
BEGIN
  SELECT * FROM IFAMaster i WHERE i.MobiNumb = mobilNo;
END //

CREATE PROCEDURE spGetIFADetailsForMobile(IN IFAID VARCHAR(20))
BEGIN
  SELECT * FROM IFAMaster i WHERE i.IFAID = IFAID;
END //

CREATE PROCEDURE spgetLicenseDetails(IN Ifaid VARCHAR(100))
BEGIN
  SELECT * FROM IFALicense l WHERE l.IFAID = Ifaid;
  SELECT a.AddonID FROM IFAAddon a WHERE a.IFAID = Ifaid;
  SELECT s.SubscriptionExpiry, s.SubscriptionGraceDays FROM IFASubscription s WHERE s.IFAID = Ifaid;
END //

CREATE PROCEDURE spGetThemeImages(IN theme_id INT, IN wid_id VARCHAR(500), IN Cal_id VARCHAR(500))
BEGIN
  SELECT t.wid_id, t.wid_image FROM ThemeImages t
  WHERE t.theme_id = theme_id AND (FIND_IN_SET(t.wid_id, wid_id) > 0 OR FIND_IN_SET(t.wid_id, Cal_id) > 0);
END //

CREATE PROCEDURE spMyWealthDemoRegiLogSave(IN fullName VARCHAR(200), IN emaiID VARCHAR(70), IN MobiNo VARCHAR(25),
  IN PinCode VARCHAR(10), IN OTP VARCHAR(10), IN ActiDate DATETIME, IN GCMID VARCHAR(200), IN ShowInteDate DATETIME,
  OUT ResponseMSG VARCHAR(100))
BEGIN
  INSERT INTO MyWealthDemoRegiLog (FullName, EmaiID, MobiNo, PinCode, OTP, ActiDate, GCMID, ShowInteDate)
  VALUES (fullName, emaiID, MobiNo, PinCode, OTP, ActiDate, GCMID, ShowInteDate);
  SET ResponseMSG = 'Registration saved';
END //

CREATE PROCEDURE spMyWealthValidateOTP(IN MobiNo VARCHAR(25), IN OTP VARCHAR(10), OUT IsValidOTP BOOLEAN)
BEGIN
  SET IsValidOTP = COALESCE((SELECT r.OTP = OTP FROM MyWealthDemoRegiLog r WHERE r.MobiNo = MobiNo
                             ORDER BY r.LogID DESC LIMIT 1), FALSE);
END //

DELIMITER ;

-- Sample data. IFADBName is Security.Encrypt256(EmaiID, database name): WMIFA101, WMIFA102 and WMIFA103.
-- Advisor 103 has no database of its own and no modified date.
INSERT INTO IFAMaster VALUES
 (101, 'Asha Mehta Wealth', 'advisor101@example.com', 'fD5PIzETBuXBFIDs4i2ohA==', '9800000101', '9800000111',
  'support@ashamehta.example', 'Markets are open', UNHEX(REPEAT('89504E470D0A1A0A', 625)), UNHEX(REPEAT('FFD8FFE0', 100)),
  NULL, UNHEX('47494638'), 'https://ashamehta.example/offers', '1', '1', TRUE, NULL, 'ashamehta.example',
  '2026-11-20 10:00:00', TRUE, 1, 'tc1,tc3', 'wb1,wb4,ws5,tb1', '<h1>Welcome</h1>', 'Y', NULL,
  'https://apps.example/asha', '0', 0, 1, 1, '2025-04-01'),
 (102, 'Northwind Advisory', 'corporate102@example.com', 'oumoORqqb5A87+eV6oRsZA==', '9800000102', NULL,
  'desk@northwind.example', NULL, UNHEX(REPEAT('0102', 300)), NULL, UNHEX(REPEAT('0A0B', 50)), NULL, NULL, '0', '0', FALSE,
  'https://northwind.example/app', 'northwind.example', '2026-10-05 09:30:00', FALSE, 2, 'tc2', 'ws1', NULL, 'N',
  'https://play.example/northwind', NULL, '1', 1, 0, 0, NULL),
 (103, 'Kiran Rao Finance', 'advisor103@example.com', 'Mhkfixr43+MEfsMjNLM91Q==', '9800000103', NULL, NULL, NULL, UNHEX('89504E47'),
  NULL, NULL, NULL, NULL, '0', '0', FALSE, NULL, 'kiranrao.example', NULL, FALSE, 1, 'tc1', 'wb1', NULL, 'N', NULL, NULL,
  '0', 0, 0, NULL, NULL);

INSERT INTO IFALicense VALUES (101, 'GOLD', '2025-04-01'), (102, 'ENTERPRISE', '2024-07-01');
INSERT INTO IFAAddon VALUES (101, 5), (101, 30), (102, 12);
INSERT INTO IFASubscription VALUES (101, '2027-03-31', 15), (102, '2027-06-30', 0);
INSERT INTO ThemeImages VALUES
 (1, 'wb1', 'wb1-image'), (1, 'wb2', 'wb2-image'), (1, 'wb4', 'wb4-image'), (1, 'ws5', 'ws5-image'),
 (1, 'tb1', 'tb1-image'), (1, 'tc1', 'tc1-image'), (1, 'tc3', 'tc3-image'), (1, 'tc4', 'tc4-image'),
 (2, 'ws1', 'ws1-image-2'), (2, 'tc2', 'tc2-image-2');
