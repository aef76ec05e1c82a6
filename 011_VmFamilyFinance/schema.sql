-- 011_VmFamilyFinance: record kinds to their view pages, and the portal's plug-in links.
INSERT INTO VM_Plugin (ID, Path) VALUES (100200, 'applications/FamilyFinance/income.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (100201, 'applications/FamilyFinance/expense.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: add income', 'Family Finance', 'applications/FamilyFinance/income.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: add an expense', 'Family Finance', 'applications/FamilyFinance/expense.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: income and expenses', 'Family Finance', 'applications/FamilyFinance/detail_all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: income', 'Family Finance', 'applications/FamilyFinance/detail_income.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: expenses', 'Family Finance', 'applications/FamilyFinance/detail_expense.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: income by category', 'Family Finance', 'applications/FamilyFinance/statistics_income_category.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: income by subcategory', 'Family Finance', 'applications/FamilyFinance/statistics_income_subcategory.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: expenses by category', 'Family Finance', 'applications/FamilyFinance/statistics_expense_category.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: expenses by subcategory', 'Family Finance', 'applications/FamilyFinance/statistics_expense_subcategory.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: month by month', 'Family Finance', 'applications/FamilyFinance/statistics_monthly.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: income categories', 'Family Finance', 'applications/FamilyFinance/list_income_category.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: income subcategories', 'Family Finance', 'applications/FamilyFinance/list_income_subcategory.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: expense categories', 'Family Finance', 'applications/FamilyFinance/list_expense_category.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: expense subcategories', 'Family Finance', 'applications/FamilyFinance/list_expense_subcategory.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Family Finance: information', 'Family Finance', 'applications/FamilyFinance/information.aspx');
