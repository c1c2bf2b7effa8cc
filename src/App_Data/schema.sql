-- The tables that the reminders and messages page reads and writes.
create table tbl_master_contact (cnt_internalId varchar(10) primary key, cnt_shortName varchar(20));
-- user_reportTo: the user_id of the user's superior; user_leavedate: null or 'true' while the user is active.
create table tbl_master_user (user_id serial primary key, user_name varchar(50), user_contactId varchar(10),
    user_branchId int, user_reportTo int, user_leavedate varchar(20));
-- tem_type 1: reminder and message templates; tem_accesslevel 1: public, else only createuser's.
create table tbl_master_template (tem_id serial primary key, tem_type int, tem_accesslevel int, createuser int,
    tem_shortmsg varchar(100), tem_msg varchar(2000));
create table tbl_trans_reminder (rem_id serial primary key, rem_createUser int, rem_targetUser int, rem_sourceid int default 0,
    rem_createDate timestamp, rem_startDate timestamp, rem_endDate timestamp, rem_reminderContent varchar(1000),
    rem_displayTricker varchar(1), rem_actionTaken int default 0, CreateUser int, CreateDate timestamp,
    LastModifyUser int, LastModifyDate timestamp);
create table tbl_master_message (msg_id serial primary key, msg_createUser int, msg_createdate timestamp, msg_targetUser int,
    msg_content varchar(1000), msg_messageread int default 0, msg_sourceid int default 0, msg_parent_msg_Id int,
    msg_updateddate timestamp);
