-- 020_VmSale: the receipt page and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101800, 'applications/Sale/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Sale', 'Sale', 'applications/Sale/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Export sale', 'Sale', 'applications/Sale/export.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Sales', 'Sale', 'applications/Sale/overview_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Sale items', 'Sale', 'applications/Sale/lookup1.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Sale options', 'Sale', 'applications/Sale/options.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Sale business details', 'Sale', 'applications/Sale/business.aspx');
