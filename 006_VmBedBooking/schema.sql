-- 006_VmBedBooking: a bed booking's view page (edit page: main.modify.aspx) and the portal links.
INSERT INTO VM_Plugin (ID, Path) VALUES (102300, 'applications/BedBooking/Roster/main.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Bed Booking: roster', 'Bed Booking', 'applications/BedBooking/tool/roster.view.aspx');
INSERT INTO VM_Plug (Name, Category, Link) VALUES ('VM Bed Booking: options', 'Bed Booking', 'applications/BedBooking/options.aspx');
