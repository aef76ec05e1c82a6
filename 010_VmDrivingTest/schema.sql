-- 010_VmDrivingTest: the test view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (100800, 'applications/DrivingTest/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Driving test add', 'DrivingTest', 'applications/DrivingTest/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Driving tests', 'DrivingTest', 'applications/DrivingTest/overview_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Driving simulator read back', 'DrivingTest', 'applications/DrivingTest/parameters.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Driving simulators', 'DrivingTest', 'applications/DrivingTest/simulators.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Driving test settings', 'DrivingTest', 'applications/DrivingTest/options.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Driving test business', 'DrivingTest', 'applications/DrivingTest/business.aspx');
