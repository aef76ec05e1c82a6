-- 016_VmMonitoringControl: logged process data read by the historical views (nothing in the code
-- base writes it), the record kinds' view pages, and the portal's plug-in links.
CREATE TABLE VM_Data (ID INT, Date_Time DATETIME, Data DOUBLE);
INSERT INTO VM_Plugin (ID, Path) VALUES (101300, 'applications/MonitoringControl/realtime_data/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101301, 'applications/MonitoringControl/realtime_trend/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101302, 'applications/MonitoringControl/historical_data/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101303, 'applications/MonitoringControl/historical_trend/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101304, 'applications/MonitoringControl/historical_event/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: add a realtime data panel', 'Monitoring Control', 'applications/MonitoringControl/realtime_data/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: add a realtime trend', 'Monitoring Control', 'applications/MonitoringControl/realtime_trend/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: add a historical data table', 'Monitoring Control', 'applications/MonitoringControl/historical_data/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: add a historical trend', 'Monitoring Control', 'applications/MonitoringControl/historical_trend/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: add a historical event log', 'Monitoring Control', 'applications/MonitoringControl/historical_event/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: realtime data panels', 'Monitoring Control', 'applications/MonitoringControl/all/realtime_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: realtime trends', 'Monitoring Control', 'applications/MonitoringControl/all/realtime_trend.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: historical data tables', 'Monitoring Control', 'applications/MonitoringControl/all/historical_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: historical trends', 'Monitoring Control', 'applications/MonitoringControl/all/historical_trend.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: historical event logs', 'Monitoring Control', 'applications/MonitoringControl/all/historical_event.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Monitoring: information', 'Monitoring Control', 'applications/MonitoringControl/information.aspx');
