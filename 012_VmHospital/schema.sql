-- 012_VmHospital: no record kinds (no PID); portal links whose Link is the page a record opens in;
-- the trailing & makes the portal join the document's ID as &ID=, so Link stays that page.
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Hospital: admit a patient', 'Hospital', 'applications/Hospital/add.aspx?Link=applications/Hospital/detail.aspx&');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Hospital: admit a patient for replay', 'Hospital', 'applications/Hospital/add.aspx?Link=applications/Hospital/replay_toolbar.aspx&');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Hospital: bed monitor link', 'Hospital', 'applications/Hospital/recording_add.aspx?Link=applications/Hospital/recording.aspx&');
