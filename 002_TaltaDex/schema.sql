CREATE TABLE IF NOT EXISTS hsms_class (id INT PRIMARY KEY, name VARCHAR(100));
CREATE TABLE IF NOT EXISTS hsms_student (stdno VARCHAR(20) PRIMARY KEY, firstName VARCHAR(100), lastName VARCHAR(100), fatherName VARCHAR(100), nationalCode VARCHAR(20), classId INT, photo MEDIUMBLOB);
CREATE TABLE IF NOT EXISTS hsms_teacher (id INT PRIMARY KEY, firstName VARCHAR(100), lastName VARCHAR(100), nationalCode VARCHAR(20));
CREATE TABLE IF NOT EXISTS hsms_course (id INT PRIMARY KEY, name VARCHAR(100), classId INT, teacherId INT);
CREATE TABLE IF NOT EXISTS hsms_worksheet (classId INT, courseId INT, teacherId INT, stdno VARCHAR(20), classHour INT, status VARCHAR(20), description VARCHAR(255), recordDatetime DATETIME);
