-- 023_VmStationeryManagement: movements to their view pages, and the portal's plug-in links.
INSERT INTO VM_Plugin (ID, Path) VALUES (100400, 'applications/StationeryManagement/put_in.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100401, 'applications/StationeryManagement/take_out.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: put in', 'Stationery Management', 'applications/StationeryManagement/put_in.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: take out', 'Stationery Management', 'applications/StationeryManagement/take_out.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: movements', 'Stationery Management', 'applications/StationeryManagement/detail_all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: consumption per item', 'Stationery Management', 'applications/StationeryManagement/statistics_item.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: consumption per staff member', 'Stationery Management', 'applications/StationeryManagement/statistics_staff.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: items', 'Stationery Management', 'applications/StationeryManagement/list_item.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: staff', 'Stationery Management', 'applications/StationeryManagement/list_staff.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: information', 'Stationery Management', 'applications/StationeryManagement/information.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stationery: options', 'Stationery Management', 'applications/StationeryManagement/options.aspx');
