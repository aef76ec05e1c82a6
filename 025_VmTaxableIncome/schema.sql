-- 025_VmTaxableIncome: no tables of its own (its records live in the department's table).
-- Record pages by PID: income, expense and depreciation.
INSERT INTO VM_Plugin (ID, Path) VALUES (101100, 'applications/TaxableIncome/income.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101101, 'applications/TaxableIncome/expense.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101102, 'applications/TaxableIncome/depreciation.aspx');
-- Entry pages offered to the portal.
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Taxable income: add income', 'Taxable Income', 'applications/TaxableIncome/income.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Taxable income: add expense', 'Taxable Income', 'applications/TaxableIncome/expense.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Taxable income: add depreciation', 'Taxable Income', 'applications/TaxableIncome/depreciation.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Taxable income: income and expenses', 'Taxable Income', 'applications/TaxableIncome/detail_all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Taxable income: taxable income per year', 'Taxable Income', 'applications/TaxableIncome/detail_taxable_income.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Taxable income: options', 'Taxable Income', 'applications/TaxableIncome/options.aspx');
