-- 014_VmInventory: the item page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101700, 'applications/Inventory/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Inventory item add', 'Inventory', 'applications/Inventory/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Inventory items', 'Inventory', 'applications/Inventory/overview_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Inventory options', 'Inventory', 'applications/Inventory/options.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Inventory item categories', 'Inventory', 'applications/Inventory/itemcategory.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Inventory tax categories', 'Inventory', 'applications/Inventory/taxcategory.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Inventory tax rates', 'Inventory', 'applications/Inventory/taxrate.aspx');
