-- 002_VmCustomer: the customer view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101600, 'applications/Customer/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Customer add', 'Customer', 'applications/Customer/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Customer address', 'Customer', 'applications/Customer/overview_address.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Customer e-mail and phones', 'Customer', 'applications/Customer/overview_emailweb.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Customer information', 'Customer', 'applications/Customer/overview_businessinformation.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Customer other information', 'Customer', 'applications/Customer/overview_additionalinformation.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Customer groups', 'Customer', 'applications/Customer/grouplist.aspx');
