-- Answer sheets read by OMR (OMRSystemInterface): id is a hash of the sheet's marks, so the same
-- sheet stored again is found as repeated, and isSent is 1 once the school site has them.
CREATE TABLE IF NOT EXISTS `homrs_answerSheet` (
  `id` VARCHAR(40) NOT NULL PRIMARY KEY,
  `fileName` VARCHAR(255),
  `sheetIds` TEXT,
  `marks` TEXT,
  `isSent` INT NOT NULL DEFAULT 0
);
-- Attendance (AttendanceSystemInterface, VirtualAttendanceDevice)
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
CREATE TABLE IF NOT EXISTS `hsms_class` (
  `id` INT NOT NULL PRIMARY KEY,
  `name` VARCHAR(255) NOT NULL
);
CREATE TABLE IF NOT EXISTS `hsms_student` (
  `stdno` VARCHAR(32) NOT NULL PRIMARY KEY,
  `firstName` VARCHAR(100) NULL,
  `lastName` VARCHAR(100) NULL,
  `fatherName` VARCHAR(100) NULL,
  `nationalCode` VARCHAR(20) NULL,
  `classId` INT NULL,
  `photo` MEDIUMBLOB NULL
);
