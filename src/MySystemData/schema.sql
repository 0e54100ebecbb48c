-- Schema of the link module on SQLite: one table per mapped entity (see the services' ModelCreating).
CREATE TABLE webinfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(200) NOT NULL DEFAULT '',
    Language nvarchar(50) NOT NULL DEFAULT '',
    CopyWebType int NOT NULL DEFAULT 0,
    ListSearchTranslate text NOT NULL DEFAULT '',
    ListButtonTranslate text NOT NULL DEFAULT '',
    ListGridTranslate text NOT NULL DEFAULT '',
    AlertTranslate text NOT NULL DEFAULT '',
    AddEditTranslate text NOT NULL DEFAULT ''
);
CREATE TABLE linkchannel (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    WebInfoId integer NOT NULL DEFAULT 0 REFERENCES webinfo(ID) ON DELETE CASCADE,
    Title nvarchar(200) NOT NULL DEFAULT '',
    LinkChannelDisplay int NOT NULL DEFAULT 0,
    Count integer NOT NULL DEFAULT 0,
    Param text NOT NULL DEFAULT '',
    Comment text NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT '',
    LastTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LastIp nvarchar(50) NOT NULL DEFAULT ''
);
CREATE TABLE link (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    LinkChannelId integer NOT NULL DEFAULT 0 REFERENCES linkchannel(ID) ON DELETE CASCADE,
    title nvarchar(200) NOT NULL DEFAULT '',
    img nvarchar(200) NOT NULL DEFAULT '',
    image nvarchar(200) NOT NULL DEFAULT '',
    comment text NOT NULL DEFAULT '',
    pid integer NOT NULL DEFAULT 0,
    url nvarchar(500) NOT NULL DEFAULT '',
    Status bit NOT NULL DEFAULT 0,
    addTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    addIp nvarchar(50) NOT NULL DEFAULT '',
    lastTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    lastIp nvarchar(50) NOT NULL DEFAULT ''
);
CREATE TABLE webinfolinkchannel (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Title nvarchar(200) NOT NULL DEFAULT '',
    Count integer NOT NULL DEFAULT 0,
    Comment text NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT '',
    LastTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LastIp nvarchar(50) NOT NULL DEFAULT ''
);
CREATE TABLE webinfolink (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    WebInfoId integer NOT NULL DEFAULT 0 REFERENCES webinfo(ID) ON DELETE CASCADE,
    LinkChannelId integer NOT NULL DEFAULT 0 REFERENCES webinfolinkchannel(ID) ON DELETE CASCADE,
    Title nvarchar(200) NOT NULL DEFAULT '',
    Img nvarchar(200) NOT NULL DEFAULT '',
    Image nvarchar(200) NOT NULL DEFAULT '',
    Comment text NOT NULL DEFAULT '',
    SortTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Text1 text NOT NULL DEFAULT '',
    Text2 text NOT NULL DEFAULT '',
    Text3 text NOT NULL DEFAULT '',
    Text4 text NOT NULL DEFAULT '',
    Text5 text NOT NULL DEFAULT '',
    Url nvarchar(500) NOT NULL DEFAULT '',
    Status bit NOT NULL DEFAULT 0,
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT '',
    LastTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LastIp nvarchar(50) NOT NULL DEFAULT ''
);
CREATE INDEX IX_webinfolink_WebInfoId_LinkChannelId ON webinfolink (WebInfoId, LinkChannelId);
CREATE TABLE webinfolinkconfig (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    LinkChannelId integer NOT NULL DEFAULT 0 REFERENCES webinfolinkchannel(ID) ON DELETE CASCADE,
    Name nvarchar(100) NOT NULL DEFAULT '',
    Title nvarchar(100) NOT NULL DEFAULT '',
    DoNetControl int NOT NULL DEFAULT 0,
    Pid integer NOT NULL DEFAULT 0,
    Param nvarchar(200) NOT NULL DEFAULT '',
    DefaultValue text NOT NULL DEFAULT '',
    OnShow nvarchar(500) NOT NULL DEFAULT '',
    IsDisplay bit NOT NULL DEFAULT 1,
    IsDisabled bit NOT NULL DEFAULT 0,
    IsRequired bit NOT NULL DEFAULT 0,
    FormValidType int NOT NULL DEFAULT 0,
    MinLength nvarchar(100) NOT NULL DEFAULT '',
    MaxLength nvarchar(100) NOT NULL DEFAULT '',
    LengthError nvarchar(500) NOT NULL DEFAULT '',
    ValidList int DEFAULT 0,
    ValidError nvarchar(500) NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT ''
);
CREATE TABLE permissionslog (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Type nvarchar(100) NOT NULL DEFAULT '',
    AdminId integer NOT NULL DEFAULT 0,
    UserName nvarchar(100) NOT NULL DEFAULT '',
    Name nvarchar(100) NOT NULL DEFAULT '',
    Message text NOT NULL DEFAULT '',
    Data text NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT ''
);
