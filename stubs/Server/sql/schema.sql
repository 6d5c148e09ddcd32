-- Stand-in for the LoPolis server's database (the real one cannot be had): the tables, functions and
-- procedures that the launcher (002) and the remoting library (001) reach through IMediator, in
-- PostgreSQL. The program's T-SQL stays as it is; the stand-in turns the few T-SQL forms into
-- PostgreSQL (Server/TSql.cs). Everything lives in schema dbo, which is first on the search path.
-- "Procedures" are functions: the stand-in calls them with named arguments, and their OUT
-- parameters are the procedure's output parameters. Column names are written here in the casing
-- the program uses; the stand-in gives result columns that casing back.

CREATE SCHEMA dbo;
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = dbo, public', current_database()); END $$;
SET search_path = dbo, public;

-- T-SQL tinyint; result columns of this type go back to the program as Byte.
CREATE DOMAIN dbo.tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255);

-- T-SQL functions the program's SQL calls as they are.
CREATE FUNCTION dbo.GETDATE() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';
CREATE FUNCTION dbo.ISNULL(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE
    AS 'SELECT coalesce($1, $2)';
-- DATEPART(year, x) arrives as DATEPART('year', x) (TSql.cs).
CREATE FUNCTION dbo.DATEPART(text, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE
    AS 'SELECT CAST(date_part($1, $2) AS integer)';

-- The school year that runs on a given day (2026 = 2026/27, from 1 September).
CREATE FUNCTION dbo.SchoolYearOf(d date) RETURNS smallint LANGUAGE sql IMMUTABLE
    AS 'SELECT CAST(extract(year FROM d - interval ''8 months'') AS smallint)';

-- Institutions -------------------------------------------------------------------------------------
CREATE TABLE dbo.Ustanova (
    UstanovaID integer PRIMARY KEY,
    Naziv text NOT NULL,
    NazivKrat text,
    UstanovaIDnad integer REFERENCES dbo.Ustanova,          -- parent institution of a branch
    UstanovaVrstaID integer,                                -- 89 = primary school
    LetoTekoce smallint,                                    -- current school year
    ModulPravica text,                                      -- modules the institution has: "SPO;DNV;…"
    MaxSchoolYearInEffectFrom dbo.tinyint                   -- days before 1 September from which the new year is used
);

-- School years created for an institution.
CREATE TABLE dbo.UstanovaSolskoLeto (
    UstanovaID integer NOT NULL REFERENCES dbo.Ustanova,
    SolskoLeto smallint NOT NULL,
    Ustvarjeno timestamp NOT NULL DEFAULT localtimestamp,
    UstvarilUporabID integer,
    Osvezeno timestamp,
    OsvezilUporabID integer,
    PRIMARY KEY (UstanovaID, SolskoLeto)
);

CREATE TABLE dbo.Person (
    PersonID bigint PRIMARY KEY,
    Ime text,
    Priimek text,
    Email text
);

CREATE TABLE dbo.Delavec (
    UstanovaID integer NOT NULL REFERENCES dbo.Ustanova,
    DelavecID integer NOT NULL,
    Ime text,
    Priimek text,
    Eposta text,
    PRIMARY KEY (UstanovaID, DelavecID)
);

-- Modules ------------------------------------------------------------------------------------------
-- ModulTypeID: 0 or 5 the launcher itself (_OS), 1 program, 2 package (pop-up), 3 link, 4 tool, 6 instructions.
CREATE TABLE dbo._LoPolisMODUL (
    ModulID varchar(3) PRIMARY KEY,
    Ime text NOT NULL,
    KratekOpis text,
    ParentModulID varchar(3) REFERENCES dbo._LoPolisMODUL,
    CheckIfOrganizationHasPermission boolean,
    CheckIfUserHasPermission boolean,
    CheckIfUserIsAdministrator boolean,
    ModulTypeID integer NOT NULL,
    TileSort integer
);

-- Module descriptions (RTF) for the advert window; Naziv NULL = the module's own description.
CREATE TABLE dbo.MDS_Opis (
    MDS_OpisID serial PRIMARY KEY,
    ModulID varchar(3) NOT NULL REFERENCES dbo._LoPolisMODUL,
    Naziv text,
    Opis text
);

-- Files the server publishes; MD5 and Verzija are filled by the stand-in at start-up from the served
-- folder (Server/FileServer.cs). A row without a served file has MD5 NULL and is not offered.
-- Izvor lets one file be served under several names (the module stand-in stubs/Modul).
CREATE TABLE dbo._LoPolisDatoteka (
    DatotekaID serial PRIMARY KEY,
    Datoteka text NOT NULL,
    Pot text,                                               -- sub-folder of the program folder
    Izvor text,                                             -- name in the served folder, when it differs
    MD5 bytea,
    Verzija text,
    UNIQUE (Datoteka, Pot)
);

-- Tip: 0 other program file, 1 exe, 2 help, 3 advert, 4 exe (new program), 5 help, 6 advert (new).
CREATE TABLE dbo._LoPolisModulDatoteka (
    ModulID varchar(3) NOT NULL REFERENCES dbo._LoPolisMODUL,
    DatotekaID integer NOT NULL REFERENCES dbo._LoPolisDatoteka,
    Tip dbo.tinyint NOT NULL,
    UstanovaVrstaID integer,                                -- help files: for this kind of institution only
    PRIMARY KEY (ModulID, DatotekaID, Tip)
);

-- Settings the launcher writes to the registry for the modules: 6 columns, read by position.
CREATE TABLE dbo._SetLoPolis (
    Program text,
    Streznik text,
    Baza text,
    Verzija text,
    Kljuc text,                                             -- key the registry values are encrypted with
    PosodobitveURL text                                     -- base URL of the update zips
);

-- Users and sessions ---------------------------------------------------------------------------------
CREATE TABLE dbo.Uporab (
    UporabID serial PRIMARY KEY,
    UporabniskoIme text NOT NULL UNIQUE,
    Geslo text NOT NULL,                                    -- as the launcher sends it (its Crypto.Encrypt, Base64)
    Ime text NOT NULL,
    Priimek text NOT NULL DEFAULT '',
    Spol char(1) NOT NULL CHECK (Spol IN ('M', 'Ž')),
    UstanovaID integer NOT NULL REFERENCES dbo.Ustanova,
    DelavecID integer NOT NULL DEFAULT 0,
    PersonID bigint REFERENCES dbo.Person,                  -- set: "new program" user
    ModulPravica text NOT NULL DEFAULT '',                  -- "SPO;DNV;…"
    Administrator boolean NOT NULL DEFAULT false,
    DatumRojstva date,
    TipPrijaveID dbo.tinyint NOT NULL DEFAULT 0,            -- 0 password; 1, 2, 3 LpPrijavaTip (certificate)
    CertifikatSerijskaStevilka text,                        -- serial numbers, ';'-separated
    CertifikatPrijava text,                                 -- SHA-256 (hex) of what the launcher sends for that certificate
    ActivateModuleOnLoPolisStart varchar(3) REFERENCES dbo._LoPolisMODUL,
    GesloSpremeniti boolean NOT NULL DEFAULT false,         -- must change the password at the next start
    GesloSpremenjeno timestamp
);

-- Z1/Z2 are the session's numbers; a session is live while Odjava is NULL.
CREATE TABLE dbo.UporabSeja (
    SejaID serial PRIMARY KEY,
    UporabID integer NOT NULL REFERENCES dbo.Uporab,
    Z1 bigint NOT NULL,
    Z2 bigint NOT NULL,
    Prijava timestamp NOT NULL DEFAULT localtimestamp,
    Odjava timestamp,
    OdjavilSistem boolean,
    PCDomainName text,
    PcName text,
    PCUser text,
    IpLocal text,
    Certifikat text                                         -- what a certificate user sent (encrypted)
);
CREATE INDEX UporabSeja_Ziva ON dbo.UporabSeja (UporabID) WHERE Odjava IS NULL;

CREATE TABLE dbo.UserOrganization2 (
    UserID integer NOT NULL REFERENCES dbo.Uporab,
    OrganizationID integer NOT NULL REFERENCES dbo.Ustanova,
    IsAdministrator boolean,
    SolskoLetoOd smallint NOT NULL,                         -- membership valid in these school years
    SolskoLetoDo smallint,
    PRIMARY KEY (UserID, OrganizationID)
);

CREATE TABLE dbo.UserSettings (
    UserID integer PRIMARY KEY REFERENCES dbo.Uporab,
    MainWindowModulesAsTiles boolean,
    MainWindowAllowMinimized boolean,
    MainWindowHideWhenMinimized boolean
);

-- Messages (module SPO); PrejemnikID NULL = to the administrators of UstanovaID.
CREATE TABLE dbo.Sporocilo (
    SporociloID serial PRIMARY KEY,
    PosiljateljID integer NOT NULL REFERENCES dbo.Uporab,
    PrejemnikID integer REFERENCES dbo.Uporab,
    UstanovaID integer NOT NULL REFERENCES dbo.Ustanova,
    Zadeva text NOT NULL,
    Besedilo text,
    Poslano timestamp NOT NULL DEFAULT localtimestamp,
    Prebrano timestamp
);

CREATE TABLE dbo.MessageInterval (
    Interval integer NOT NULL                               -- milliseconds between checks for new messages
);

-- Components a module needs, checked in the registry.
CREATE TABLE dbo.LoPolisPrerequisite (
    LoPolisPrerequisiteID smallint PRIMARY KEY,
    Naziv text NOT NULL,
    Opis text,
    RegistryKeyName text,
    RegistryValueName text,
    RegistryKeyName2 text,                                  -- 64-bit location, when it differs
    RegistryValueName2 text,
    OperatingSystemBitnessID integer NOT NULL,              -- 1 any, 2 32-bit, 3 64-bit
    LoPolisPrerequisiteImage bytea
);

CREATE TABLE dbo.LoPolisModulPrerequisite (
    ModulID varchar(3) NOT NULL REFERENCES dbo._LoPolisMODUL,
    LoPolisPrerequisiteID smallint NOT NULL REFERENCES dbo.LoPolisPrerequisite,
    PRIMARY KEY (ModulID, LoPolisPrerequisiteID)
);

-- Logs -----------------------------------------------------------------------------------------------
CREATE TABLE dbo.NAD_Napaka (
    NapakaID serial PRIMARY KEY,
    ModulID varchar(3),
    Opis text,
    KreUporabID integer,
    KreCas timestamp
);

CREATE TABLE dbo.ErrorLog (
    ErrorLogID serial PRIMARY KEY,
    UporabID integer,
    UstanovaID integer,
    Source text,
    Message text,
    StackTrace text,
    Cas timestamp NOT NULL DEFAULT localtimestamp
);

-- Akcija: 'L' loaded, 'C' closed.
CREATE TABLE dbo.LogModul (
    LogModulID serial PRIMARY KEY,
    UporabID integer NOT NULL,
    ModulID text NOT NULL,
    Akcija char(1) NOT NULL,
    Cas timestamp NOT NULL DEFAULT localtimestamp
);

CREATE TABLE dbo.LogModulPostopek (
    LogModulPostopekID serial PRIMARY KEY,
    UporabID integer NOT NULL,
    UstanovaID integer,
    Modul integer,
    Postopek integer,
    Cas timestamp NOT NULL DEFAULT localtimestamp
);

-- Library: user files and archive documents ----------------------------------------------------------
CREATE TABLE dbo.UserFile (
    UserFileID serial PRIMARY KEY,
    UporabID integer NOT NULL REFERENCES dbo.Uporab,
    FileName text NOT NULL,
    FileExtention text,
    FileSize bigint,
    FileData bytea NOT NULL,                                -- zipped, as the library sends it
    Created timestamp NOT NULL DEFAULT localtimestamp
);

-- Documents that Posta Slovenije delivered; unassigned while ArhivDokumentID is NULL.
CREATE TABLE dbo.ps_Dokument (
    PostaSlovenijeDokumentID uuid PRIMARY KEY,
    PostaSlovenijeUstanovaID text NOT NULL,
    Naziv text,
    Prejeto timestamp NOT NULL DEFAULT localtimestamp,
    Status text,
    ArhivDokumentID integer
);

-- Documents that MikroCop scanned; unassigned while ArhivDokumentID is NULL.
CREATE TABLE dbo.mc_Dokument (
    MikrocopDokumentID integer PRIMARY KEY,
    MikrocopUstanovaID integer NOT NULL,
    Naziv text,
    CrtnaKoda integer,
    Opomba text,
    Status text,
    SkeniranjeDatum timestamp,
    ArhivDokumentID integer
);

-- Files saved to an archive document (ps_SaveDokument, mc_SaveDokument).
CREATE TABLE dbo.ArhivDokumentDatoteka (
    ArhivDokumentDatotekaID serial PRIMARY KEY,
    ArhivDokumentID integer NOT NULL,
    Naziv text NOT NULL,
    Vsebina bytea NOT NULL,
    Shranjeno timestamp NOT NULL DEFAULT localtimestamp
);

-- Functions the launcher reads ---------------------------------------------------------------------

-- The institutions a user belongs to: memberships plus the user's own institution.
CREATE FUNCTION dbo.UserOrganizationIDs(UserID integer) RETURNS TABLE (OrganizationID integer)
LANGUAGE sql STABLE AS $$
    SELECT uo.OrganizationID FROM dbo.UserOrganization2 uo WHERE uo.UserID = $1
    UNION
    SELECT u.UstanovaID FROM dbo.Uporab u WHERE u.UporabID = $1
$$;

-- The user's module rights in a school year: those in Uporab.ModulPravica, while the user belongs
-- to an institution in that year.
CREATE FUNCTION dbo.GetUserModuls(UserID integer, Year smallint) RETURNS TABLE (ModulID varchar)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT CAST(trim(r) AS varchar)
    FROM dbo.Uporab u, unnest(string_to_array(u.ModulPravica, ';')) AS r
    WHERE u.UporabID = $1 AND trim(r) <> ''
      AND EXISTS (SELECT 1 FROM dbo.UserOrganization2 uo
                  WHERE uo.UserID = $1 AND $2 BETWEEN uo.SolskoLetoOd AND coalesce(uo.SolskoLetoDo, 32767))
$$;

-- The latest school year already in effect: a year counts from MaxSchoolYearInEffectFrom days
-- before 1 September.
CREATE FUNCTION dbo.GetMaxSchoolYearForUser(UserID integer) RETURNS smallint
LANGUAGE sql STABLE AS $$
    SELECT max(sl.SolskoLeto)
    FROM dbo.UstanovaSolskoLeto sl JOIN dbo.Ustanova us ON us.UstanovaID = sl.UstanovaID
    WHERE sl.UstanovaID IN (SELECT OrganizationID FROM dbo.UserOrganizationIDs($1))
      AND current_date >= make_date(sl.SolskoLeto, 9, 1) - coalesce(us.MaxSchoolYearInEffectFrom, 0)
$$;

CREATE FUNCTION dbo.GetFirstSchoolYearForUser(UserID integer) RETURNS smallint
LANGUAGE sql STABLE AS $$
    SELECT min(SolskoLeto) FROM dbo.UstanovaSolskoLeto
    WHERE UstanovaID IN (SELECT OrganizationID FROM dbo.UserOrganizationIDs($1))
$$;

CREATE FUNCTION dbo.GetLastSchoolYearForUser(UserID integer) RETURNS smallint
LANGUAGE sql STABLE AS $$
    SELECT max(SolskoLeto) FROM dbo.UstanovaSolskoLeto
    WHERE UstanovaID IN (SELECT OrganizationID FROM dbo.UserOrganizationIDs($1))
$$;

-- Unread messages addressed to the user.
CREATE FUNCTION dbo.SporocilaPrejetaNova_Uporabnik(UporabID integer) RETURNS integer
LANGUAGE sql STABLE AS $$
    SELECT CAST(count(*) AS integer) FROM dbo.Sporocilo WHERE PrejemnikID = $1 AND Prebrano IS NULL
$$;

-- An administrator also gets the unread messages addressed to the administrators of an
-- institution where he is one.
CREATE FUNCTION dbo.SporocilaPrejetaNova_Administrator(UporabID integer) RETURNS integer
LANGUAGE sql STABLE AS $$
    SELECT dbo.SporocilaPrejetaNova_Uporabnik($1) + CAST(count(*) AS integer)
    FROM dbo.Sporocilo s
    WHERE s.PrejemnikID IS NULL AND s.Prebrano IS NULL
      AND (s.UstanovaID IN (SELECT uo.OrganizationID FROM dbo.UserOrganization2 uo WHERE uo.UserID = $1 AND uo.IsAdministrator)
           OR s.UstanovaID IN (SELECT u.UstanovaID FROM dbo.Uporab u WHERE u.UporabID = $1 AND u.Administrator))
$$;

CREATE FUNCTION dbo.GetUserOrganizations(UserID integer) RETURNS TABLE (UstanovaID integer, Naziv text)
LANGUAGE sql STABLE AS $$
    SELECT us.UstanovaID, coalesce(us.NazivKrat, us.Naziv)
    FROM dbo.UserOrganization2 uo JOIN dbo.Ustanova us ON us.UstanovaID = uo.OrganizationID
    WHERE uo.UserID = $1
    ORDER BY us.UstanovaID
$$;

-- The modules of the institutions listed as "5, 9".
CREATE FUNCTION dbo.GetOrganizationModuls(OrganizationIDs text) RETURNS TABLE (ModulID varchar)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT CAST(trim(r) AS varchar)
    FROM dbo.Ustanova us, unnest(string_to_array(us.ModulPravica, ';')) AS r
    WHERE us.UstanovaID = ANY (CAST(string_to_array(replace($1, ' ', ''), ',') AS integer[]))
      AND trim(r) <> ''
$$;

-- Tip 1 (Release, new program): the Exe2 file where there is one, else the Exe file; Tip 2 (Setup): the Exe file.
CREATE FUNCTION dbo.GetModulExeFile(Tip smallint) RETURNS TABLE (ID varchar, Naziv text)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT ON (md.ModulID) md.ModulID, d.Datoteka
    FROM dbo._LoPolisModulDatoteka md JOIN dbo._LoPolisDatoteka d ON d.DatotekaID = md.DatotekaID
    WHERE md.ModulID <> '_OS' AND (md.Tip = 1 OR ($1 = 1 AND md.Tip = 4))
    ORDER BY md.ModulID, md.Tip DESC
$$;

-- Help files that are published; Tip as in GetModulExeFile (Help2 = 5, Help = 2).
CREATE FUNCTION dbo.GetModulHelpFile(Tip smallint)
RETURNS TABLE (ID varchar, Modul text, Datoteka text, Pot text, UstanovaVrstaID integer, DatotekaID integer)
LANGUAGE sql STABLE AS $$
    SELECT md.ModulID, m.Ime, d.Datoteka, d.Pot, md.UstanovaVrstaID, d.DatotekaID
    FROM dbo._LoPolisModulDatoteka md
    JOIN dbo._LoPolisDatoteka d ON d.DatotekaID = md.DatotekaID
    JOIN dbo._LoPolisMODUL m ON m.ModulID = md.ModulID
    WHERE d.MD5 IS NOT NULL AND (md.Tip = 2 OR ($1 = 1 AND md.Tip = 5))
      AND NOT ($1 = 1 AND md.Tip = 2 AND EXISTS (SELECT 1 FROM dbo._LoPolisModulDatoteka x
                                                   WHERE x.ModulID = md.ModulID AND x.Tip = 5))
    ORDER BY m.Ime
$$;

-- One published advert file per module (Advertisement2 = 6 before Advertisement = 3 for Tip 1).
CREATE FUNCTION dbo.GetModulAdvertisementFile(Tip smallint)
RETURNS TABLE (ID varchar, Datoteka text, Pot text, DatotekaID integer)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT ON (md.ModulID) md.ModulID, d.Datoteka, d.Pot, d.DatotekaID
    FROM dbo._LoPolisModulDatoteka md JOIN dbo._LoPolisDatoteka d ON d.DatotekaID = md.DatotekaID
    WHERE d.MD5 IS NOT NULL AND (md.Tip = 3 OR ($1 = 1 AND md.Tip = 6))
    ORDER BY md.ModulID, md.Tip DESC
$$;

-- The institutions in which the user may start a new school year, with the parent institution.
CREATE FUNCTION dbo.GetUserOrganizationsForNewSchoolYear(UserID integer)
RETURNS TABLE (ID integer, Name text, UstanovaIDnad integer)
LANGUAGE sql STABLE AS $$
    SELECT us.UstanovaID, us.Naziv, coalesce(us.UstanovaIDnad, us.UstanovaID)
    FROM dbo.Ustanova us
    WHERE us.UstanovaID IN (SELECT OrganizationID FROM dbo.UserOrganizationIDs($1))
    ORDER BY coalesce(us.UstanovaIDnad, us.UstanovaID), us.UstanovaIDnad NULLS FIRST, us.UstanovaID
$$;

-- The program files of a module that the server can deliver (Naziv, ID = MD5, Pot, Tip).
CREATE FUNCTION dbo.GetModulFiles(ModulID text)
RETURNS TABLE (Naziv text, ID bytea, Pot text, Tip dbo.tinyint)
LANGUAGE sql STABLE AS $$
    SELECT d.Datoteka, d.MD5, d.Pot, md.Tip
    FROM dbo._LoPolisModulDatoteka md JOIN dbo._LoPolisDatoteka d ON d.DatotekaID = md.DatotekaID
    WHERE md.ModulID = trim($1) AND md.Tip IN (0, 1, 4) AND d.MD5 IS NOT NULL
$$;

-- The components of the launcher (_OS) and of the modules the user may use.
CREATE FUNCTION dbo.GetLoPolisPrerequisite(UserID integer)
RETURNS TABLE (LoPolisPrerequisiteID smallint, ModulID varchar, LoPolisPrerequisiteName text, LoPolisPrerequisiteDescription text,
               RegistryKeyName text, RegistryValueName text, RegistryKeyName2 text, RegistryValueName2 text,
               OperatingSystemBitnessID integer, LoPolisPrerequisiteImage bytea)
LANGUAGE sql STABLE AS $$
    SELECT p.LoPolisPrerequisiteID, mp.ModulID, p.Naziv, p.Opis, p.RegistryKeyName, p.RegistryValueName,
           p.RegistryKeyName2, p.RegistryValueName2, p.OperatingSystemBitnessID, p.LoPolisPrerequisiteImage
    FROM dbo.LoPolisModulPrerequisite mp
    JOIN dbo.LoPolisPrerequisite p ON p.LoPolisPrerequisiteID = mp.LoPolisPrerequisiteID
    JOIN dbo._LoPolisMODUL m ON m.ModulID = mp.ModulID
    JOIN dbo.Uporab u ON u.UporabID = $1
    WHERE mp.ModulID = '_OS' OR m.CheckIfUserHasPermission IS FALSE OR u.Administrator
       OR mp.ModulID = ANY (string_to_array(u.ModulPravica, ';'))
    ORDER BY mp.ModulID, p.LoPolisPrerequisiteID
$$;

-- Procedures -----------------------------------------------------------------------------------------

CREATE FUNCTION dbo.ForceUserToChangePassword(UserID integer, ProgramTypeID smallint, OUT ErrorMessage text)
LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN u.GesloSpremeniti THEN 'Geslo morate spremeniti, preden nadaljujete z delom.' END
    FROM dbo.Uporab u WHERE u.UporabID = $1
$$;

CREATE FUNCTION dbo.UserSettingsSave(UserID integer, MainWindowModulesAsTiles boolean,
                                     MainWindowAllowMinimized boolean, MainWindowHideWhenMinimized boolean)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO dbo.UserSettings (UserID, MainWindowModulesAsTiles, MainWindowAllowMinimized, MainWindowHideWhenMinimized)
    VALUES ($1, $2, $3, $4)
    ON CONFLICT (UserID) DO UPDATE SET MainWindowModulesAsTiles = EXCLUDED.MainWindowModulesAsTiles,
        MainWindowAllowMinimized = EXCLUDED.MainWindowAllowMinimized,
        MainWindowHideWhenMinimized = EXCLUDED.MainWindowHideWhenMinimized
$$;

CREATE FUNCTION dbo.IsOrganizationAdministrator(UserID integer, OrganizationID integer) RETURNS boolean
LANGUAGE sql STABLE AS $$
    SELECT EXISTS (SELECT 1 FROM dbo.UserOrganization2 WHERE UserID = $1 AND OrganizationID = $2 AND IsAdministrator)
$$;

CREATE FUNCTION dbo.SchoolYearName(y integer) RETURNS text LANGUAGE sql IMMUTABLE
    AS $$ SELECT y || '/' || right(CAST(y + 1 AS text), 2) $$;

-- Creates the next school year for the institution and its branches.
CREATE FUNCTION dbo.NewSchoolYearPhase2FirstCall(OrganizationID integer, UserIDCreated integer, OUT Message text)
LANGUAGE plpgsql AS $$
DECLARE y smallint;
BEGIN
    IF NOT dbo.IsOrganizationAdministrator(UserIDCreated, OrganizationID) THEN
        Message := 'Nimate pravice ustvariti novega šolskega leta za to ustanovo.';
        RETURN;
    END IF;
    SELECT coalesce(max(SolskoLeto) + 1, dbo.SchoolYearOf(current_date)) INTO y
    FROM dbo.UstanovaSolskoLeto WHERE UstanovaID = OrganizationID;
    IF y > dbo.SchoolYearOf(current_date) + 1 THEN
        Message := 'Šolsko leto ' || dbo.SchoolYearName(y - 1) || ' je že ustvarjeno.';
        RETURN;
    END IF;
    INSERT INTO dbo.UstanovaSolskoLeto (UstanovaID, SolskoLeto, UstvarilUporabID)
    SELECT us.UstanovaID, y, UserIDCreated FROM dbo.Ustanova us
    WHERE (us.UstanovaID = OrganizationID OR us.UstanovaIDnad = OrganizationID)
    ON CONFLICT DO NOTHING;
    Message := 'Šolsko leto ' || dbo.SchoolYearName(y) || ' je ustvarjeno.';
END $$;

-- Takes the data of the new school year over again from the past one (here: marks it refreshed).
CREATE FUNCTION dbo.NewSchoolYearPhase2Refresh(OrganizationID integer, UserIDCreated integer, OUT Message text)
LANGUAGE plpgsql AS $$
DECLARE y smallint;
BEGIN
    IF NOT dbo.IsOrganizationAdministrator(UserIDCreated, OrganizationID) THEN
        Message := 'Nimate pravice osvežiti podatkov šolskega leta za to ustanovo.';
        RETURN;
    END IF;
    SELECT max(SolskoLeto) INTO y FROM dbo.UstanovaSolskoLeto WHERE UstanovaID = OrganizationID;
    IF y IS NULL OR y <= dbo.SchoolYearOf(current_date) THEN
        Message := 'Novo šolsko leto še ni ustvarjeno.';
        RETURN;
    END IF;
    UPDATE dbo.UstanovaSolskoLeto SET Osvezeno = localtimestamp, OsvezilUporabID = UserIDCreated
    WHERE SolskoLeto = y AND (UstanovaID = OrganizationID
                              OR UstanovaID IN (SELECT UstanovaID FROM dbo.Ustanova WHERE UstanovaIDnad = OrganizationID));
    Message := 'Podatki šolskega leta ' || dbo.SchoolYearName(y) || ' so osveženi.';
END $$;

CREATE FUNCTION dbo.SetMaxSchoolYearInEffectFrom(OrganizationID integer, NumberOfDays integer) RETURNS void
LANGUAGE sql AS $$
    UPDATE dbo.Ustanova SET MaxSchoolYearInEffectFrom = CAST($2 AS dbo.tinyint) WHERE UstanovaID = $1
$$;
