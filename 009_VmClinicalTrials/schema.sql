-- 009_VmClinicalTrials: the six record kinds (edit page: <kind>.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (101400, 'applications/InformationCenter/ClinicalTrials/ares_device.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101401, 'applications/InformationCenter/ClinicalTrials/ares_study.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101402, 'applications/InformationCenter/ClinicalTrials/aused_test.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101403, 'applications/InformationCenter/ClinicalTrials/fw_device.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101404, 'applications/InformationCenter/ClinicalTrials/fw_study.aspx');
INSERT INTO VM_Plugin (ID, Path) VALUES (101405, 'applications/InformationCenter/ClinicalTrials/sleep_study.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Sleep study add', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/sleep_study.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('ARES device add', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/ares_device.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('ARES study add', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/ares_study.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('AusEd test add', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/aused_test.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('FW device add', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/fw_device.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('FW study add', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/fw_study.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('All records', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/records_all.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scorers', 'Clinical Trials', 'applications/InformationCenter/ClinicalTrials/scorerlist.aspx');
