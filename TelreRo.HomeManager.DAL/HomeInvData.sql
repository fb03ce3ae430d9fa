-- The Home Manager data file: the build turns this script into the blank HomeInvData.hdb
-- (schema version 2.2, one residence) that ships beside the program.
CREATE TABLE tblServerProperties (spName TEXT PRIMARY KEY, spValue TEXT);
INSERT INTO tblServerProperties (spName, spValue) VALUES ('Version', '2.2');

CREATE TABLE tblCondition (ConditionID INTEGER PRIMARY KEY, conditionDescription TEXT, Active BOOLEAN);
CREATE TABLE tblStatus (statusID INTEGER PRIMARY KEY, statusDescription TEXT, Active BOOLEAN);
CREATE TABLE tblLocation (LocationID INTEGER PRIMARY KEY, Description TEXT);
CREATE TABLE tblCategory (CategoryID INTEGER PRIMARY KEY, Description TEXT);

CREATE TABLE tblAssets (AssetID INTEGER PRIMARY KEY, Description TEXT, Location_ID INTEGER, Category_ID INTEGER,
	status_ID INTEGER, Condition_ID INTEGER);
CREATE TABLE tblAssetPictures (PictureID INTEGER PRIMARY KEY, Asset_ID INTEGER, PicturePath TEXT);
CREATE TABLE tblRepairs (RepairID INTEGER PRIMARY KEY, Asset_ID INTEGER, ProblemDate DATETIME, RepairDate DATETIME,
	Problem TEXT, Solution TEXT, Materials TEXT, MaterialCost DECIMAL, LaborCost DECIMAL);

CREATE TABLE tblResidence (HomeID INTEGER PRIMARY KEY, homeDescription TEXT, streetAddress TEXT, city TEXT, state TEXT,
	postalCode TEXT, yearBuilt TEXT, interiorSqFt TEXT, propertySqFt TEXT, bedrooms TEXT, bathrooms TEXT, garage TEXT,
	notes TEXT, insurance TEXT, mortgage TEXT, warranty TEXT);
INSERT INTO tblResidence (homeDescription) VALUES ('My Home');
CREATE TABLE tblAppraisal (AppraisalID INTEGER PRIMARY KEY, Home_ID INTEGER, AppraisalDate DATETIME, AppraisalAmount DECIMAL);

-- Saved queries, run by name as Jet runs its stored queries; ? marks take the parameters in order.
CREATE TABLE MSysQueries (QueryName TEXT PRIMARY KEY COLLATE NOCASE, QueryText TEXT);
INSERT INTO MSysQueries (QueryName, QueryText) VALUES
	('qryinsertpicture', 'INSERT INTO tblAssetPictures (Asset_ID, PicturePath) VALUES (?, ?)'),
	('qrydeletepicture', 'DELETE FROM tblAssetPictures WHERE Asset_ID = ? AND PicturePath = ?'),
	('qryInsertLocation', 'INSERT INTO tblLocation (Description) VALUES (?)'),
	('qryEditLocation', 'UPDATE tblLocation SET Description = ? WHERE LocationID = ?'),
	('qryDeleteLocation', 'DELETE FROM tblLocation WHERE LocationID = ?'),
	('qryInsertStatus', 'INSERT INTO tblStatus (statusDescription, Active) VALUES (?, 1)'),
	('qryEditStatus', 'UPDATE tblStatus SET statusDescription = ? WHERE statusID = ?'),
	('qryDeleteStatus', 'DELETE FROM tblStatus WHERE statusID = ?');
