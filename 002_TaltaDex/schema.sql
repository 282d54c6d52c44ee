-- Answer sheets read by OMR (OMRSystemInterface): id is a hash of the sheet's marks, so the same
-- sheet stored again is found as repeated, and isSent is 1 once the school site has them.
CREATE TABLE IF NOT EXISTS `homrs_answerSheet` (
  `id` VARCHAR(40) NOT NULL PRIMARY KEY,
  `fileName` VARCHAR(255),
  `sheetIds` TEXT,
  `marks` TEXT,
  `isSent` INT NOT NULL DEFAULT 0
);
-- Class worksheets (ClassWorksheetInterface): the site's classes and students
-- brought by the sync, and hsms_worksheet, the records that the local pages keep, one per student
-- and class hour, sent to the site by recordDatetime.
CREATE TABLE IF NOT EXISTS `hsms_class` (
  `id` INT PRIMARY KEY,
  `name` VARCHAR(100)
);
CREATE TABLE IF NOT EXISTS `hsms_student` (
  `stdno` VARCHAR(20) PRIMARY KEY,
  `firstName` VARCHAR(100),
  `lastName` VARCHAR(100),
  `fatherName` VARCHAR(100),
  `nationalCode` VARCHAR(20),
  `classId` INT,
  `photo` MEDIUMBLOB
);
CREATE TABLE IF NOT EXISTS `hsms_worksheet` (
  `classId` INT,
  `courseId` INT,
  `teacherId` INT,
  `stdno` VARCHAR(20),
  `classHour` INT,
  `status` VARCHAR(20),
  `description` VARCHAR(255),
  `recordDatetime` DATETIME
);
-- Attendance (AttendanceSystemInterface, VirtualAttendanceDevice), which also uses hsms_class and hsms_student above
CREATE TABLE IF NOT EXISTS `hsas_device` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `username` VARCHAR(64) NOT NULL,
  `password` VARCHAR(32) NOT NULL
);
-- The punches of the virtual attendance device (the attendance kiosk page), in local time
CREATE TABLE IF NOT EXISTS `hsas_traffic` (
  `userId` VARCHAR(32) NOT NULL,
  `datetime` DATETIME NOT NULL,
  `inOutType` VARCHAR(8) NOT NULL,
  `verifyMethod` VARCHAR(16) NULL,
  PRIMARY KEY (`userId`, `datetime`)
);
CREATE TABLE IF NOT EXISTS `hsas_userMap` (
  `userId` VARCHAR(32) NOT NULL PRIMARY KEY,
  `username` VARCHAR(64) NULL,
  `stdno` VARCHAR(32) NULL
);
-- The lists that the buffet, food automation and library syncs fetch (SyncedListService): kiosks,
-- organizations and pools, each chosen by id in its subsystem's settings.
CREATE TABLE IF NOT EXISTS `hbfts_kiosk` (id INT NOT NULL PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS `hfps_organization` (id INT NOT NULL PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS `hlibs_pool` (id INT NOT NULL PRIMARY KEY, name VARCHAR(255));
