-- 019_VmPurchase: the purchase page and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101900, 'applications/Purchase/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Purchase desk', 'Purchase', 'applications/Purchase/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Purchases', 'Purchase', 'applications/Purchase/overview_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Purchase options', 'Purchase', 'applications/Purchase/options.aspx');
