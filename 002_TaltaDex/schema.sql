-- Answer sheets read by OMR (OMRSystemInterface): id is a hash of the sheet's marks, so the same
-- sheet stored again is found as repeated, and isSent is 1 once the school site has them.
CREATE TABLE IF NOT EXISTS `homrs_answerSheet` (
  `id` VARCHAR(40) NOT NULL PRIMARY KEY,
  `fileName` VARCHAR(255),
  `sheetIds` TEXT,
  `marks` TEXT,
  `isSent` INT NOT NULL DEFAULT 0
);
-- The lists that the buffet, food automation and library syncs fetch (SyncedListService): kiosks,
-- organizations and pools, each chosen by id in its subsystem's settings.
CREATE TABLE IF NOT EXISTS `hbfts_kiosk` (id INT NOT NULL PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS `hfps_organization` (id INT NOT NULL PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS `hlibs_pool` (id INT NOT NULL PRIMARY KEY, name VARCHAR(255));
