-- Stand-in for the Dana school system's database that DanaInterface reads at DanaSystemIP: only
-- the tables and columns it reads, with a few rows. period 1 is the first high-school period
-- (HS1), 2 the second (HS2). Terms: year is the last two digits of the solar year (2 = 1402),
-- dore the term in that year. Grades: evalType 0-6 = mostamar1, payani1, mostamar2, payani2,
-- year, final, tajdid. Loaded by .ci/mariadb (`mariadb < stubs/dana.sql`); running it again
-- starts over.
DROP DATABASE IF EXISTS dana;
CREATE DATABASE dana CHARACTER SET utf8;
USE dana;

CREATE TABLE terms (schoolCode VARCHAR(10), period INT, code VARCHAR(10), year INT, dore INT, description VARCHAR(100));
INSERT INTO terms VALUES
('1001', 1, '0201', 2, 1, 'نوبت اول 1402'), ('1001', 1, '0202', 2, 2, 'نوبت دوم 1402'),
('1001', 1, '0301', 3, 1, 'نوبت اول 1403'),
('1001', 2, '0201', 2, 1, 'نوبت اول 1402'), ('1001', 2, '0202', 2, 2, 'نوبت دوم 1402'),
('2002', 1, '0201', 2, 1, 'نوبت اول 1402');

CREATE TABLE branches (code INT, description VARCHAR(100));
INSERT INTO branches VALUES (1, 'نظری'), (2, 'فنی و حرفه ای'), (3, 'کاردانش');

CREATE TABLE majors (branch INT, majorCode INT, name VARCHAR(100));
INSERT INTO majors VALUES (1, 11, 'ریاضی فیزیک'), (1, 12, 'علوم تجربی'), (1, 13, 'ادبیات و علوم انسانی'),
(2, 21, 'الکترونیک'), (3, 31, 'حسابداری');

CREATE TABLE students (schoolCode VARCHAR(10), period INT, stdno VARCHAR(20), firstName VARCHAR(50), lastName VARCHAR(50),
  fatherName VARCHAR(50), nationalCode VARCHAR(10), level INT, className VARCHAR(20), branch INT, major INT);
INSERT INTO students VALUES
('1001', 1, '140101', 'علی', 'رضایی', 'حسن', '0012345671', 7, '701', NULL, NULL),
('1001', 1, '140102', 'مهدی', 'کریمی', 'احمد', '0012345672', 8, '801', NULL, NULL),
('1001', 1, '140103', 'رضا', 'احمدی', 'محمود', '0012345673', 9, '901', NULL, NULL),
('1001', 2, '140201', 'سعید', 'نوری', 'جواد', '0012345674', 10, '1011', 1, 11),
('1001', 2, '140202', 'حمید', 'صادقی', 'علی', '0012345675', 11, '1112', 1, 12),
('2002', 1, '240101', 'امیر', 'موسوی', 'کاظم', '0012345676', 7, '701', NULL, NULL);

CREATE TABLE teachers (schoolCode VARCHAR(10), period INT, code VARCHAR(20), firstName VARCHAR(50), lastName VARCHAR(50), nationalCode VARCHAR(10));
INSERT INTO teachers VALUES
('1001', 1, 't1', 'مریم', 'حسینی', '0098765431'), ('1001', 1, 't2', 'زهرا', 'محمدی', '0098765432'),
('1001', 2, 't1', 'مریم', 'حسینی', '0098765431'), ('1001', 2, 't3', 'حسین', 'جعفری', '0098765433'),
('2002', 1, 't9', 'فاطمه', 'اکبری', '0098765439');

CREATE TABLE courses (schoolCode VARCHAR(10), period INT, code VARCHAR(20), name VARCHAR(100), level INT, units INT, branch INT, major INT);
INSERT INTO courses VALUES
('1001', 1, '701', 'ریاضی هفتم', 7, 4, NULL, NULL), ('1001', 1, '702', 'علوم هفتم', 7, 4, NULL, NULL),
('1001', 1, '801', 'ریاضی هشتم', 8, 4, NULL, NULL),
('1001', 2, '1101', 'حسابان', 11, 4, 1, 11), ('1001', 2, '1102', 'فیزیک 2', 11, 3, 1, 11),
('1001', 2, '1103', 'زیست شناسی', 11, 4, 1, 12), ('1001', 2, '1104', 'دیجیتال', 11, 3, 2, 21),
('2002', 1, '701', 'ریاضی هفتم', 7, 4, NULL, NULL);

CREATE TABLE grades (schoolCode VARCHAR(10), period INT, year INT, dore INT, stdno VARCHAR(20), courseCode VARCHAR(20), evalType INT, score DECIMAL(4,2));
INSERT INTO grades VALUES
('1001', 1, 2, 1, '140101', '701', 0, 18.5), ('1001', 1, 2, 1, '140101', '701', 1, 17),
('1001', 1, 2, 1, '140101', '702', 0, 19), ('1001', 1, 2, 1, '140102', '801', 1, 15.25),
('1001', 1, 2, 2, '140101', '701', 2, 16),
('1001', 2, 2, 1, '140201', '1101', 0, 14), ('1001', 2, 2, 1, '140201', '1102', 1, 12.5),
('1001', 2, 2, 1, '140202', '1103', 1, 19.75),
('2002', 1, 2, 1, '240101', '701', 0, 20);
