-- 013_VmInformationCenter: the file link record (code 52) opens its page; the portal's tool pages
-- are plug-in links a super user can file as documents (add1's plug list).
INSERT INTO VM_Plugin (ID, Path) VALUES (52, 'applications/InformationCenter/link/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Add a file link', 'Information Center', 'applications/InformationCenter/link/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Dated list', 'Information Center', 'applications/InformationCenter/detail/all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Import files', 'Information Center', 'applications/InformationCenter/import/import.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Import by index file', 'Information Center', 'applications/InformationCenter/import/import2.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Upload a file', 'Information Center', 'applications/InformationCenter/import/upload.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('My options', 'Information Center', 'applications/InformationCenter/user/options.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('My links', 'Information Center', 'applications/InformationCenter/user/link.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('My note', 'Information Center', 'applications/InformationCenter/user/note.aspx?No=1');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Products', 'Information Center', 'applications/InformationCenter/system/ProductList.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Directory list', 'Information Center', 'applications/InformationCenter/system/CategoryList.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Business details', 'Information Center', 'applications/InformationCenter/system/system_information.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Discussion', 'Information Center', 'applications/InformationCenter/system/control_panel.aspx');
