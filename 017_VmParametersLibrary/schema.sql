-- 017_VmParametersLibrary: the parameter-set view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101000, 'applications/ParametersLibrary/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Parameter set add', 'ParametersLibrary', 'applications/ParametersLibrary/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Parameter sets', 'ParametersLibrary', 'applications/ParametersLibrary/overview_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Parameter set departments', 'ParametersLibrary', 'applications/ParametersLibrary/departments.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Parameter set business', 'ParametersLibrary', 'applications/ParametersLibrary/business.aspx');
