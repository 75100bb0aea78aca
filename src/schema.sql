/* The initial database: the tables and generators as DBinit creates them, and the
   distribution row that btn_disttbl_create inserts. The build runs it through isql-fb. */
CREATE TABLE tbl_recip_group (seq INTEGER NOT NULL PRIMARY KEY, name VARCHAR(512) character set UNICODE_FSS, cnt INTEGER);
CREATE TABLE tbl_recipient (mail_address VARCHAR(256) character set UNICODE_FSS, name VARCHAR(256) character set UNICODE_FSS, groupno INTEGER);
CREATE TABLE tbl_baseinfo (seq INTEGER, smtp_server VARCHAR(256) character set UNICODE_FSS, portno INTEGER, my_mail_address VARCHAR(256) character set UNICODE_FSS, sender VARCHAR(256) character set UNICODE_FSS, credential INTEGER, user_name VARCHAR(256) character set UNICODE_FSS, pass_word VARCHAR(256) character set UNICODE_FSS);
CREATE TABLE tbl_message (seq INTEGER NOT NULL PRIMARY KEY, subject VARCHAR(256) character set UNICODE_FSS, makeday VARCHAR(64) character set UNICODE_FSS, body BLOB SUB_TYPE 1 character set UNICODE_FSS, object VARCHAR(256) character set UNICODE_FSS, insertflg INTEGER, keyword VARCHAR(256) character set UNICODE_FSS, htmlflg INTEGER, priority VARCHAR(8) character set UNICODE_FSS);
CREATE TABLE tbl_attachment (seq INTEGER NOT NULL PRIMARY KEY, messageno INTEGER NOT NULL, attachmentfile VARCHAR(512) character set UNICODE_FSS);
CREATE GENERATOR ATTACH;
CREATE TABLE tbl_sign (seq INTEGER NOT NULL PRIMARY KEY, name VARCHAR(128) character set UNICODE_FSS, contents VARCHAR(2048) character set UNICODE_FSS);
CREATE TABLE tbl_job (jobno INTEGER NOT NULL PRIMARY KEY, accountno INTEGER, groupno INTEGER, messageno INTEGER, terminate VARCHAR(20) character set UNICODE_FSS, starttime VARCHAR(20) character set UNICODE_FSS, endtime VARCHAR(32) character set UNICODE_FSS, sendcount INTEGER, reserve INTEGER, reservetime VARCHAR(20) character set UNICODE_FSS);
CREATE GENERATOR JOBNO;
CREATE TABLE tbl_runstate (seq INTEGER NOT NULL, mode INTEGER NOT NULL, runjobno INTEGER);
CREATE TABLE tbl_distribute (seq INTEGER NOT NULL, id1 VARCHAR(16) character set UNICODE_FSS, id2 VARCHAR(16) character set UNICODE_FSS, id3 VARCHAR(16) character set UNICODE_FSS, id4 VARCHAR(16) character set UNICODE_FSS, mode VARCHAR(16) character set UNICODE_FSS);
INSERT INTO tbl_distribute (seq,id1,id2,id3,id4,mode) VALUES(1,'pepgpmwe','pebepeue','zeueaede','kepezepe','trial');
COMMIT;
