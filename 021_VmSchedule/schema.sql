-- 021_VmSchedule: schedule entries to their view page, and the portal's plug-in links.
INSERT INTO VM_Plugin (ID, Path) VALUES (102200, 'applications/Schedule/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Schedule: day planner', 'Schedule', 'applications/Schedule/panel.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Schedule: staff', 'Schedule', 'applications/Schedule/list_staff.aspx');
