-- 007_VmBudgetControl: record kinds to their view pages, and the portal's plug-in links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101200, 'applications/BudgetControl/receipt.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101201, 'applications/BudgetControl/payment.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: add a receipt', 'Budget Control', 'applications/BudgetControl/receipt.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: add a payment', 'Budget Control', 'applications/BudgetControl/payment.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: receipts and payments', 'Budget Control', 'applications/BudgetControl/detail_all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: receipts', 'Budget Control', 'applications/BudgetControl/detail_receipt.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: payments', 'Budget Control', 'applications/BudgetControl/detail_payment.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: options', 'Budget Control', 'applications/BudgetControl/options.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: projects', 'Budget Control', 'applications/BudgetControl/list_project.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: receipt categories', 'Budget Control', 'applications/BudgetControl/list_receipt.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: payment categories', 'Budget Control', 'applications/BudgetControl/list_payment.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Budget Control: information', 'Budget Control', 'applications/BudgetControl/information.aspx');
