-- Sample rows: two branches; Asha leads branch 1, Ben and Dana report to her, Chen and Eve (who has left) to Ben,
-- Farid (branch 2) to Chen.
insert into tbl_master_contact values ('C1', 'ASHA'), ('C2', 'BEN'), ('C3', 'CHEN'), ('C4', 'DANA'), ('C5', 'EVE'), ('C6', 'FARID');
insert into tbl_master_user (user_name, user_contactId, user_branchId, user_reportTo, user_leavedate) values
    ('Asha', 'C1', 1, null, 'true'), ('Ben', 'C2', 1, 1, null), ('Chen', 'C3', 1, 2, null),
    ('Dana', 'C4', 1, 1, null), ('Eve', 'C5', 1, 2, '2025-06-30'), ('Farid', 'C6', 2, 3, null);
insert into tbl_master_template (tem_type, tem_accesslevel, createuser, tem_shortmsg, tem_msg) values
    (1, 1, 1, 'Welcome', 'Welcome to the team. Your desk is ready.'), (1, 2, 2, 'Ben''s follow-up', 'Following up on our call.'),
    (1, 2, 1, 'Asha''s reminder', 'Timesheets are due on Friday.'), (2, 1, 1, 'SMS greeting', 'Hello!');
insert into tbl_trans_reminder (rem_createUser, rem_targetUser, rem_createDate, rem_startDate, rem_endDate,
    rem_reminderContent, rem_displayTricker, rem_actionTaken) values
    (2, 3, localtimestamp, localtimestamp, localtimestamp + interval '1 hour', 'Call the supplier', 'Y', 0),
    (1, 2, localtimestamp, localtimestamp, localtimestamp + interval '1 hour', 'Review the budget', 'N', 0),
    (2, 2, localtimestamp, localtimestamp - interval '3 days', localtimestamp - interval '2 days', 'Sign the lease', 'N', 1),
    (1, 4, localtimestamp, localtimestamp, localtimestamp + interval '1 hour', 'Plan the offsite', 'N', 0),
    (2, 4, localtimestamp, localtimestamp - interval '1 day', localtimestamp, 'Book the room', 'Y', 0),
    (2, 3, localtimestamp, localtimestamp + interval '1 day', localtimestamp + interval '2 days', 'Order the chairs', 'N', 0),
    (2, 3, localtimestamp, localtimestamp + interval '1 day', localtimestamp + interval '2 days', 'Cancel the trip', 'N', 0),
    (2, 2, localtimestamp, localtimestamp + interval '1 day', localtimestamp + interval '2 days', 'Renew the licence', 'N', 0);
insert into tbl_master_message (msg_createUser, msg_createdate, msg_targetUser, msg_content, msg_messageread) values
    (1, localtimestamp - interval '2 days', 2, 'Please send the report.', 0), (3, localtimestamp - interval '5 days', 2, 'Thanks for the help.', 1),
    (2, localtimestamp, 1, 'The report is on its way.', 0), (4, localtimestamp - interval '1 day', 2, 'Lunch on Monday?', 0),
    (6, localtimestamp - interval '1 hour', 2, 'Can we move the meeting?', 0);
