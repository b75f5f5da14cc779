create table tBuild (
    BuildID integer primary key,
    BuildName varchar(50) not null
);

create table tClassRoom (
    ClassRoomID integer primary key,
    BuildID integer not null references tBuild (BuildID),
    ClassRoomName varchar(50) not null,
    state integer not null default 1,
    EquipmentCount integer not null default 0,
    Equipment1 varchar(50),
    Equipment2 varchar(50),
    Equipment3 varchar(50),
    Equipment4 varchar(50),
    Equipment5 varchar(50)
);

insert into tBuild values (1, '一号教学楼');
insert into tBuild values (2, '二号教学楼');

insert into tClassRoom values (101, 1, '101', 1, 2, 'cam101', 'cam101b', null, null, null);
insert into tClassRoom values (102, 1, '102', 1, 0, null, null, null, null, null);
insert into tClassRoom values (201, 2, '201', 1, 1, 'cam201', null, null, null, null);
insert into tClassRoom values (202, 2, '202', 0, 0, null, null, null, null, null);
