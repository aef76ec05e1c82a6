-- 018_VmPatientInformation: the patient view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (100900, 'applications/PatientInformation/Data_Basic/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient add', 'Patient Information', 'applications/PatientInformation/Data_Basic/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient phones', 'Patient Information', 'applications/PatientInformation/Data_Basic/overview_phone.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient address', 'Patient Information', 'applications/PatientInformation/Data_Basic/overview_address.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient e-mail', 'Patient Information', 'applications/PatientInformation/Data_Basic/overview_email.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient other information', 'Patient Information', 'applications/PatientInformation/Data_Basic/overview_additionalinformation.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient basic information', 'Patient Information', 'applications/PatientInformation/Data_Basic/overview_basicinformation.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient groups', 'Patient Information', 'applications/PatientInformation/Data_Basic/grouplist.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient related departments', 'Patient Information', 'applications/PatientInformation/Data_Basic/tables.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Patient business details', 'Patient Information', 'applications/PatientInformation/Data_Basic/business.aspx');
