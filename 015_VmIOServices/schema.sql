-- 015_VmIOServices: the I/O server's settings (line 0 the listener port, then one controller a line).
INSERT INTO VM_IOServices (ID, Information) VALUES (1, '@IO_PORT@');
