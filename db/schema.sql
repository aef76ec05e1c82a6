-- The suite's database (SQLite through the OleDb stand-in); start.sh creates it when it is missing.
-- Text compares without case, as on Jet.

CREATE TABLE VM_User (UserID INTEGER PRIMARY KEY AUTOINCREMENT, UserInformation TEXT COLLATE NOCASE,
  Username TEXT COLLATE NOCASE, [Password] TEXT COLLATE NOCASE, SameAs TEXT COLLATE NOCASE,
  Limited1 TEXT COLLATE NOCASE, Limited2 TEXT COLLATE NOCASE, Limited3 TEXT COLLATE NOCASE,
  [Read] TEXT COLLATE NOCASE, [Post] TEXT COLLATE NOCASE, [Modify] TEXT COLLATE NOCASE,
  [Super] TEXT COLLATE NOCASE, [Group] TEXT COLLATE NOCASE, Options TEXT COLLATE NOCASE);
CREATE TABLE VM_Department (AutoID INTEGER PRIMARY KEY AUTOINCREMENT, Category TEXT COLLATE NOCASE,
  [Department] TEXT COLLATE NOCASE, Type INT, IndividualProtect INT, GroupProtect INT);
CREATE TABLE VM_Logging (UserID INT, ClientAddress TEXT COLLATE NOCASE, LogTime DATETIME, InOut BIT);
CREATE TABLE VM_Plugin (ID INT PRIMARY KEY, Path TEXT COLLATE NOCASE);
CREATE TABLE VM_Plug (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT COLLATE NOCASE,
  Category TEXT COLLATE NOCASE, Link TEXT COLLATE NOCASE);
CREATE TABLE VM_Discussion (ID TEXT COLLATE NOCASE, Message TEXT COLLATE NOCASE);
CREATE TABLE VM_IOServices (ID INT PRIMARY KEY, Information TEXT COLLATE NOCASE);

-- Administrator may do everything; guest only reads.
INSERT INTO VM_User (UserInformation, Username, [Password], SameAs, Limited1, Limited2, Limited3, [Read], [Post], [Modify], [Super], [Group], Options)
  VALUES ('Administrator', 'Administrator', 'admin', '', '*', '*', '*', '*', '*', '*', '*', '*', '');
INSERT INTO VM_User (UserInformation, Username, [Password], SameAs, Limited1, Limited2, Limited3, [Read], [Post], [Modify], [Super], [Group], Options)
  VALUES ('Guest', 'guest', 'guest', '', '-', '-', '-', '*', '-', '-', '-', '', '');

-- One department and its content table, as department_add creates them.
INSERT INTO VM_Department (Category, [Department], Type, IndividualProtect, GroupProtect) VALUES ('Office', 'General', 0, 0, 0);
CREATE TABLE [Office General] (ID INTEGER PRIMARY KEY AUTOINCREMENT, [DateTime] Datetime,
  Author nvarchar(50) COLLATE NOCASE, Title nvarchar(255) COLLATE NOCASE, Keyword nvarchar(255) COLLATE NOCASE,
  Link nvarchar(255) COLLATE NOCASE, Information ntext COLLATE NOCASE, DT1 Datetime, Visit INT,
  PWView nvarchar(50) COLLATE NOCASE, PWEdit nvarchar(50) COLLATE NOCASE, GID INT, PID INT, SID INT,
  [Group] nvarchar(50) COLLATE NOCASE);
