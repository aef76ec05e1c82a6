-- 024_VmStockTransaction: trades to their view pages, and the portal's plug-in links.
INSERT INTO VM_Plugin (ID, Path) VALUES (100700, 'applications/StockTransaction/buy.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100701, 'applications/StockTransaction/sell.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: buy', 'Stock Transaction', 'applications/StockTransaction/buy.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: sell', 'Stock Transaction', 'applications/StockTransaction/sell.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: all trades', 'Stock Transaction', 'applications/StockTransaction/detail_all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: buys', 'Stock Transaction', 'applications/StockTransaction/detail_buy.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: sells', 'Stock Transaction', 'applications/StockTransaction/detail_sell.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: holdings', 'Stock Transaction', 'applications/StockTransaction/onhand.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Stock: information', 'Stock Transaction', 'applications/StockTransaction/information.aspx');
