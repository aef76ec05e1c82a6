-- 008_DaldaTra: record pages by record code (PID) and the module's entry pages. No tables of its own:
-- its records live in the department's content table.
INSERT INTO VM_Plugin (ID, Path) VALUES (100100, 'applications/DaldaTra/receipts/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100103, 'applications/DaldaTra/receipts/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100101, 'applications/DaldaTra/payments/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100104, 'applications/DaldaTra/payments/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100102, 'applications/DaldaTra/depreciation/main.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100105, 'applications/DaldaTra/paygw/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra receipt', 'DaldaTra', 'applications/DaldaTra/receipts/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra sales adjustment', 'DaldaTra', 'applications/DaldaTra/receipts/main.add.aspx?Adj=1');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra payment', 'DaldaTra', 'applications/DaldaTra/payments/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra purchase adjustment', 'DaldaTra', 'applications/DaldaTra/payments/main.add.aspx?Adj=1');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra PAYG withholding', 'DaldaTra', 'applications/DaldaTra/paygw/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra depreciation', 'DaldaTra', 'applications/DaldaTra/depreciation/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra all records', 'DaldaTra', 'applications/DaldaTra/detail/all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra BAS GST', 'DaldaTra', 'applications/DaldaTra/detail/report_gst.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra financial year', 'DaldaTra', 'applications/DaldaTra/detail/report_financial_year.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra taxable income', 'DaldaTra', 'applications/DaldaTra/detail/taxable_income.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra low-value pool', 'DaldaTra', 'applications/DaldaTra/detail/low_value_pool.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra import receipts', 'DaldaTra', 'applications/DaldaTra/sys/import_r.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('DaldaTra import payments', 'DaldaTra', 'applications/DaldaTra/sys/import_p.aspx');
