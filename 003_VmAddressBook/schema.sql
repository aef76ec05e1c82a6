-- 003_VmAddressBook: the contact view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (100600, 'applications/AddressBook/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact add', 'Address Book', 'applications/AddressBook/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact phones', 'Address Book', 'applications/AddressBook/overview_phone.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact address', 'Address Book', 'applications/AddressBook/overview_address.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact e-mail and web', 'Address Book', 'applications/AddressBook/overview_emailweb.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact work', 'Address Book', 'applications/AddressBook/overview_businessinformation.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact other information', 'Address Book', 'applications/AddressBook/overview_additionalinformation.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Contact groups', 'Address Book', 'applications/AddressBook/grouplist.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Address book details', 'Address Book', 'applications/AddressBook/information.aspx');
