-- Stand-in for the Unity Connection server's database (a whole host program, not rebuilt): the
-- plainest tables that hold what the program reads and writes, the vw_ views its SQL names, and
-- the csp_ procedures it calls, as functions with named parameters (DEFAULT NULL) and an OUT
-- pobjectid where the program reads one. The mail store "UnityMbxDb1" is the schema unitymbxdb1.
-- Loading this file resets the database to the seed data at its end.

DROP SCHEMA IF EXISTS public CASCADE;
DROP SCHEMA IF EXISTS unitymbxdb1 CASCADE;
CREATE SCHEMA public;
CREATE SCHEMA unitymbxdb1;

CREATE FUNCTION fn_tolower(pvalue text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT lower(pvalue) $$;

CREATE TABLE tbl_partition (
    objectid    varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    name        varchar(64) NOT NULL
);

CREATE TABLE tbl_mailboxstore (
    objectid      varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    displayname   varchar(64) NOT NULL,
    maildatabase  varchar(64) NOT NULL
);

CREATE TABLE tbl_subscribertemplate (
    objectid              varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    alias                 varchar(64) NOT NULL UNIQUE,
    displayname           varchar(64) NOT NULL,
    partitionobjectid     varchar(36) NOT NULL REFERENCES tbl_partition,
    mailboxstoreobjectid  varchar(36) NOT NULL REFERENCES tbl_mailboxstore,
    receivequota          bigint NOT NULL DEFAULT -1,
    mwiactive             smallint NOT NULL DEFAULT 1
);

CREATE TABLE tbl_callhandler (
    objectid     varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    displayname  varchar(64)
);

-- Users with a mailbox (subscribers) and users without one, such as unityconnection.
CREATE TABLE tbl_user (
    objectid             varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    alias                varchar(64) NOT NULL UNIQUE,
    displayname          varchar(128),
    firstname            varchar(64),
    lastname             varchar(64),
    department           varchar(64),
    smtpaddress          varchar(128),
    dtmfaccessid         varchar(40),
    partitionobjectid    varchar(36) REFERENCES tbl_partition,
    callhandlerobjectid  varchar(36) REFERENCES tbl_callhandler,
    templateobjectid     varchar(36) REFERENCES tbl_subscribertemplate,
    voicename            varchar(64),
    issubscriber         boolean NOT NULL DEFAULT false,
    UNIQUE (dtmfaccessid, partitionobjectid)
);

CREATE TABLE tbl_menuentry (
    objectid             varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    callhandlerobjectid  varchar(36) NOT NULL REFERENCES tbl_callhandler,
    touchtonekey         char(1) NOT NULL,
    action               smallint NOT NULL DEFAULT 0,
    UNIQUE (callhandlerobjectid, touchtonekey)
);

CREATE TABLE tbl_alternatecontactnumber (
    objectid             varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    menuentryobjectid    varchar(36) NOT NULL REFERENCES tbl_menuentry,
    subscriberobjectid   varchar(36) NOT NULL REFERENCES tbl_user,
    displayname          varchar(64),
    transfernumber       varchar(40)
);

CREATE TABLE tbl_greeting (
    callhandlerobjectid  varchar(36) NOT NULL REFERENCES tbl_callhandler,
    greetingtype         varchar(20) NOT NULL,
    playwhat             smallint NOT NULL DEFAULT 0,
    expired              smallint NOT NULL DEFAULT 1,
    PRIMARY KEY (callhandlerobjectid, greetingtype)
);

CREATE TABLE tbl_greetingstreamfile (
    callhandlerobjectid  varchar(36) NOT NULL,
    greetingtype         varchar(20) NOT NULL,
    languagecode         integer NOT NULL,
    streamfile           varchar(64) NOT NULL,
    PRIMARY KEY (callhandlerobjectid, greetingtype, languagecode),
    FOREIGN KEY (callhandlerobjectid, greetingtype) REFERENCES tbl_greeting
);

CREATE TABLE tbl_notificationdevice (
    objectid            varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    subscriberobjectid  varchar(36) NOT NULL REFERENCES tbl_user,
    devicetype          varchar(10) NOT NULL CHECK (devicetype IN ('MWI', 'Pager')),
    displayname         varchar(64),
    mwiextension        varchar(40),
    phonenumber         varchar(40),
    active              smallint NOT NULL DEFAULT 0
);

-- Credentials are kept as the SHA-256 hash of what was sent.
CREATE TABLE tbl_credential (
    userobjectid    varchar(36) NOT NULL REFERENCES tbl_user,
    credentialtype  smallint NOT NULL,
    credentials     bytea NOT NULL,
    PRIMARY KEY (userobjectid, credentialtype)
);

CREATE TABLE tbl_personalgroup (
    objectid         varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    userobjectid     varchar(36) NOT NULL REFERENCES tbl_user,
    displayname      varchar(64) NOT NULL,
    isvoicemaillist  smallint NOT NULL DEFAULT 1,
    numericid        integer
);

CREATE TABLE tbl_personalgroupmember (
    objectid                  varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    personalgroupobjectid     varchar(36) NOT NULL REFERENCES tbl_personalgroup,
    memberglobaluserobjectid  varchar(36) NOT NULL REFERENCES tbl_user,
    UNIQUE (personalgroupobjectid, memberglobaluserobjectid)
);

CREATE TABLE tbl_mailbox (
    mailboxid             varchar(36) PRIMARY KEY DEFAULT gen_random_uuid()::text,
    userobjectid          varchar(36) NOT NULL REFERENCES tbl_user,
    mailboxstoreobjectid  varchar(36) NOT NULL REFERENCES tbl_mailboxstore
);

-- The mail store's own view of each mailbox: its size and receive limit in bytes (-1: none).
CREATE TABLE unitymbxdb1.tbl_mailbox (
    mailboxobjectid  varchar(36) PRIMARY KEY,
    bytesize         bigint NOT NULL DEFAULT 0,
    receive          bigint NOT NULL DEFAULT -1
);
CREATE VIEW unitymbxdb1.vw_mailbox AS SELECT mailboxobjectid, bytesize, receive FROM unitymbxdb1.tbl_mailbox;

CREATE VIEW vw_subscribertemplate AS
    SELECT objectid, alias, displayname, partitionobjectid FROM tbl_subscribertemplate;
CREATE VIEW vw_user AS
    SELECT objectid, alias, displayname, smtpaddress FROM tbl_user;
CREATE VIEW vw_subscriber AS
    SELECT objectid, alias, displayname, firstname, lastname, department, dtmfaccessid, partitionobjectid,
           callhandlerobjectid, smtpaddress, voicename
    FROM tbl_user WHERE issubscriber;
CREATE VIEW vw_subscriberbasic AS
    SELECT objectid, alias, displayname, dtmfaccessid, callhandlerobjectid FROM tbl_user WHERE issubscriber;
CREATE VIEW vw_alias AS
    SELECT alias, objectid AS object_globaluserobjectid FROM tbl_user;
CREATE VIEW vw_smtpaddress AS
    SELECT alias, smtpaddress, objectid AS object_globaluserobjectid FROM tbl_user WHERE smtpaddress IS NOT NULL;
CREATE VIEW vw_notificationmwi AS
    SELECT objectid, subscriberobjectid, displayname, mwiextension, active FROM tbl_notificationdevice WHERE devicetype = 'MWI';
CREATE VIEW vw_notificationdevicepager AS
    SELECT objectid, subscriberobjectid, displayname, phonenumber, active FROM tbl_notificationdevice WHERE devicetype = 'Pager';
CREATE VIEW vw_menuentry AS
    SELECT objectid, callhandlerobjectid, touchtonekey, action FROM tbl_menuentry;
CREATE VIEW vw_alternatecontactnumber_subscriber AS
    SELECT objectid, menuentryobjectid, subscriberobjectid, displayname, transfernumber FROM tbl_alternatecontactnumber;
CREATE VIEW vw_greetingstreamfile AS
    SELECT callhandlerobjectid, greetingtype, languagecode, streamfile FROM tbl_greetingstreamfile;
CREATE VIEW vw_mailbox AS
    SELECT mailboxid, userobjectid, mailboxstoreobjectid FROM tbl_mailbox;
CREATE VIEW vw_mailboxstoremap AS
    SELECT objectid, displayname, maildatabase FROM tbl_mailboxstore;

-- Creates a subscriber from a template (by object id, else by alias), with what the later steps
-- look up: its call handler and greetings, menu entry 0 with its alternate contact number, an MWI
-- device on its extension, a pager device, a mailbox in the template's mail store, its alias and
-- SMTP address.
CREATE FUNCTION csp_subscribercreate(palias varchar DEFAULT NULL, pdtmfaccessid varchar DEFAULT NULL,
    ppartitionobjectid varchar DEFAULT NULL, ptemplatealias varchar DEFAULT NULL, ptemplateobjectid varchar DEFAULT NULL,
    OUT pobjectid varchar) LANGUAGE plpgsql AS $$
DECLARE
    vtemplate tbl_subscribertemplate;
    vcallhandler varchar;
    vmenuentry varchar;
    vmailbox varchar;
    vstore varchar;
BEGIN
    IF palias IS NULL OR palias = '' THEN
        RAISE EXCEPTION 'csp_SubscriberCreate: pAlias is required';
    END IF;
    SELECT * INTO vtemplate FROM tbl_subscribertemplate
        WHERE objectid = ptemplateobjectid OR (ptemplateobjectid IS NULL AND lower(alias) = lower(ptemplatealias));
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_SubscriberCreate: no subscriber template %', coalesce(ptemplateobjectid, ptemplatealias);
    END IF;

    INSERT INTO tbl_callhandler (displayname) VALUES (palias) RETURNING objectid INTO vcallhandler;
    INSERT INTO tbl_user (alias, displayname, smtpaddress, dtmfaccessid, partitionobjectid, callhandlerobjectid,
                          templateobjectid, issubscriber)
        VALUES (palias, palias, palias || '@localhost', pdtmfaccessid, coalesce(ppartitionobjectid, vtemplate.partitionobjectid),
                vcallhandler, vtemplate.objectid, true)
        RETURNING objectid INTO pobjectid;
    INSERT INTO tbl_greeting (callhandlerobjectid, greetingtype, expired)
        SELECT vcallhandler, g, CASE WHEN g = 'Standard' THEN 0 ELSE 1 END
        FROM unnest(ARRAY['Standard', 'Off Hours', 'Alternate', 'Busy', 'Holiday', 'Internal', 'Error']) AS g;
    INSERT INTO tbl_menuentry (callhandlerobjectid, touchtonekey) VALUES (vcallhandler, '0') RETURNING objectid INTO vmenuentry;
    INSERT INTO tbl_alternatecontactnumber (menuentryobjectid, subscriberobjectid) VALUES (vmenuentry, pobjectid);
    INSERT INTO tbl_notificationdevice (subscriberobjectid, devicetype, displayname, mwiextension, active)
        VALUES (pobjectid, 'MWI', 'Message Waiting Indicator', pdtmfaccessid, vtemplate.mwiactive);
    INSERT INTO tbl_notificationdevice (subscriberobjectid, devicetype, displayname)
        VALUES (pobjectid, 'Pager', 'Pager');
    INSERT INTO tbl_mailbox (userobjectid, mailboxstoreobjectid) VALUES (pobjectid, vtemplate.mailboxstoreobjectid)
        RETURNING mailboxid INTO vmailbox;
    SELECT maildatabase INTO vstore FROM tbl_mailboxstore WHERE objectid = vtemplate.mailboxstoreobjectid;
    EXECUTE format('INSERT INTO %I.tbl_mailbox (mailboxobjectid, receive) VALUES ($1, $2)', lower(vstore))
        USING vmailbox, vtemplate.receivequota;
END $$;

-- Sets the given fields of a subscriber; the others stay as they are.
CREATE FUNCTION csp_subscribermodify(pobjectid varchar DEFAULT NULL, pfirstname varchar DEFAULT NULL,
    plastname varchar DEFAULT NULL, pdepartment varchar DEFAULT NULL, pvoicename varchar DEFAULT NULL) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_user SET firstname = coalesce(pfirstname, firstname), lastname = coalesce(plastname, lastname),
                        department = coalesce(pdepartment, department), voicename = coalesce(pvoicename, voicename)
        WHERE objectid = pobjectid AND issubscriber;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_SubscriberModify: no subscriber %', pobjectid;
    END IF;
END $$;

CREATE FUNCTION csp_menuentrymodify(paction smallint DEFAULT NULL, pcallhandlerobjectid varchar DEFAULT NULL,
    ptouchtonekey varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_menuentry SET action = coalesce(paction, action)
        WHERE callhandlerobjectid = pcallhandlerobjectid AND touchtonekey = ptouchtonekey;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_MenuEntryModify: no menu entry % on call handler %', ptouchtonekey, pcallhandlerobjectid;
    END IF;
END $$;

CREATE FUNCTION csp_alternatecontactnumbermodify(pdisplayname varchar DEFAULT NULL, ptransfernumber varchar DEFAULT NULL,
    pobjectid varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_alternatecontactnumber SET displayname = coalesce(pdisplayname, displayname),
                                          transfernumber = coalesce(ptransfernumber, transfernumber)
        WHERE objectid = pobjectid;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_AlternateContactNumberModify: no alternate contact number %', pobjectid;
    END IF;
END $$;

CREATE FUNCTION csp_notificationmwimodify(pobjectid varchar DEFAULT NULL, pactive smallint DEFAULT NULL) RETURNS void
    LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_notificationdevice SET active = coalesce(pactive, active) WHERE objectid = pobjectid AND devicetype = 'MWI';
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_NotificationMwiModify: no MWI device %', pobjectid;
    END IF;
END $$;

CREATE FUNCTION csp_notificationdevicepagermodify(pobjectid varchar DEFAULT NULL, pactive smallint DEFAULT NULL,
    pphonenumber varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_notificationdevice SET active = coalesce(pactive, active), phonenumber = coalesce(pphonenumber, phonenumber)
        WHERE objectid = pobjectid AND devicetype = 'Pager';
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_NotificationDevicePagerModify: no pager device %', pobjectid;
    END IF;
END $$;

CREATE FUNCTION csp_credentialmodify(pcredentialtype smallint DEFAULT NULL, puserobjectid varchar DEFAULT NULL,
    pcredentials bytea DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF pcredentials IS NULL OR length(pcredentials) = 0 THEN
        RAISE EXCEPTION 'csp_CredentialModify: pCredentials is required';
    END IF;
    INSERT INTO tbl_credential (userobjectid, credentialtype, credentials) VALUES (puserobjectid, pcredentialtype, sha256(pcredentials))
        ON CONFLICT (userobjectid, credentialtype) DO UPDATE SET credentials = excluded.credentials;
END $$;

CREATE FUNCTION csp_personalgroupcreate(pdisplayname varchar DEFAULT NULL, puserobjectid varchar DEFAULT NULL,
    pisvoicemaillist smallint DEFAULT NULL, pnumericid integer DEFAULT NULL, OUT pobjectid varchar) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO tbl_personalgroup (userobjectid, displayname, isvoicemaillist, numericid)
        VALUES (puserobjectid, pdisplayname, coalesce(pisvoicemaillist, 1), pnumericid) RETURNING objectid INTO pobjectid;
END $$;

CREATE FUNCTION csp_personalgroupmembercreate(ppersonalgroupobjectid varchar DEFAULT NULL,
    pmemberglobaluserobjectid varchar DEFAULT NULL, OUT pobjectid varchar) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO tbl_personalgroupmember (personalgroupobjectid, memberglobaluserobjectid)
        VALUES (ppersonalgroupobjectid, pmemberglobaluserobjectid) RETURNING objectid INTO pobjectid;
END $$;

CREATE FUNCTION csp_greetingstreamfilecreate(pcallhandlerobjectid varchar DEFAULT NULL, pgreetingtype varchar DEFAULT NULL,
    planguagecode smallint DEFAULT NULL, pstreamfile varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO tbl_greetingstreamfile (callhandlerobjectid, greetingtype, languagecode, streamfile)
        VALUES (pcallhandlerobjectid, pgreetingtype, planguagecode, pstreamfile);
END $$;

CREATE FUNCTION csp_greetingstreamfilemodify(pcallhandlerobjectid varchar DEFAULT NULL, pgreetingtype varchar DEFAULT NULL,
    planguagecode smallint DEFAULT NULL, pstreamfile varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_greetingstreamfile SET streamfile = pstreamfile
        WHERE callhandlerobjectid = pcallhandlerobjectid AND greetingtype = pgreetingtype AND languagecode = planguagecode;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_GreetingStreamFileModify: no % greeting stream file for language %', pgreetingtype, planguagecode;
    END IF;
END $$;

CREATE FUNCTION csp_greetingmodify(pcallhandlerobjectid varchar DEFAULT NULL, pgreetingtype varchar DEFAULT NULL,
    pplaywhat smallint DEFAULT NULL, pexpired smallint DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE tbl_greeting SET playwhat = coalesce(pplaywhat, playwhat), expired = coalesce(pexpired, expired)
        WHERE callhandlerobjectid = pcallhandlerobjectid AND greetingtype = pgreetingtype;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'csp_GreetingModify: no % greeting on call handler %', pgreetingtype, pcallhandlerobjectid;
    END IF;
END $$;

-- Seed data: a partition, a mail store, two templates, the unityconnection user and two
-- subscribers: jsmith (1001), whom an import of the same alias and extension overwrites, and
-- mbrown (1002), whose extension conflicts with an imported user of another alias.
INSERT INTO tbl_partition (name) VALUES ('Default Partition');
INSERT INTO tbl_mailboxstore (displayname, maildatabase) VALUES ('Unity Messaging Database - 1', 'UnityMbxDb1');
INSERT INTO tbl_subscribertemplate (alias, displayname, partitionobjectid, mailboxstoreobjectid, receivequota)
    SELECT t.alias, t.displayname, p.objectid, s.objectid, t.quota
    FROM (VALUES ('voicemailusertemplate', 'Voice Mail User Template', 13000000),
                 ('salesusertemplate', 'Sales User Template', -1)) AS t(alias, displayname, quota),
         tbl_partition p, tbl_mailboxstore s;
INSERT INTO tbl_user (alias, displayname, smtpaddress) VALUES ('unityconnection', 'Unity Connection Messaging System', 'unityconnection@localhost');
SELECT csp_subscribercreate(palias => 'jsmith', pdtmfaccessid => '1001', ptemplatealias => 'voicemailusertemplate');
SELECT csp_subscribercreate(palias => 'mbrown', pdtmfaccessid => '1002', ptemplatealias => 'voicemailusertemplate');
UPDATE tbl_user SET firstname = 'John', lastname = 'Smith', displayname = 'John Smith' WHERE alias = 'jsmith';
UPDATE tbl_user SET firstname = 'Mary', lastname = 'Brown', displayname = 'Mary Brown' WHERE alias = 'mbrown';
