-- 022_VmScoringInformation: the scoring record view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (500, 'applications/ScoringInformation/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring add', 'Scoring Information', 'applications/ScoringInformation/main.add.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring overview', 'Scoring Information', 'applications/ScoringInformation/overview_data.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring per study type', 'Scoring Information', 'applications/ScoringInformation/statistics_studytype.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring per night tech', 'Scoring Information', 'applications/ScoringInformation/statistics_nighttech.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring per scorer', 'Scoring Information', 'applications/ScoringInformation/statistics_scorer.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring monthly by study type', 'Scoring Information', 'applications/ScoringInformation/monthly_studytype.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring monthly by night tech', 'Scoring Information', 'applications/ScoringInformation/monthly_nighttech.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring monthly by scorer', 'Scoring Information', 'applications/ScoringInformation/monthly_scorer.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Study types', 'Scoring Information', 'applications/ScoringInformation/studytypes.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Night techs', 'Scoring Information', 'applications/ScoringInformation/nighttechs.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scorers', 'Scoring Information', 'applications/ScoringInformation/scorers.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Rooms and beds', 'Scoring Information', 'applications/ScoringInformation/roombeds.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('Scoring business details', 'Scoring Information', 'applications/ScoringInformation/business.aspx');
