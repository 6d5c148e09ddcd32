-- Stand-in for the LoPolis server's data (the real one cannot be had): one school, four users, the
-- modules of the town map and the toolbar, school years, files, messages and documents.
-- Dates are computed from current_date, so the seed is the same on any day.
-- Passwords are held in the form the launcher sends them (its Crypto.Encrypt, Base64); the plain
-- ones are Admin123, "Ucitelj 123" (with a space), Napacen123 and Rojstni123, in the order of the users below,
-- then Zeton123 (users 5 and 6), Spremeni123 and Nastavi123 (users 8 and 9).
SET search_path = dbo, public;

INSERT INTO Ustanova (UstanovaID, Naziv, NazivKrat, UstanovaIDnad, UstanovaVrstaID, LetoTekoce, ModulPravica, MaxSchoolYearInEffectFrom)
VALUES (1, 'Osnovna šola Primer', 'OŠ Primer', NULL, 89, SchoolYearOf(current_date),
        'SPO;ISK;ADM;LPR;NAP;UPD;SLT;ABO;DLP;KUH;VOB;DNV;SOL;TPR;URN;PRO;PRI;UPR;EDC;STA;MAT;POS;TIS;MDS;DOG;NPZ;ZEL', 30);

-- A second school, only for user 8 (settings and school-year tests change its data).
INSERT INTO Ustanova (UstanovaID, Naziv, NazivKrat, UstanovaIDnad, UstanovaVrstaID, LetoTekoce, ModulPravica, MaxSchoolYearInEffectFrom)
VALUES (2, 'Gimnazija Primer', 'Gimnazija Primer', NULL, 2, SchoolYearOf(current_date), 'SPO;SLT;DNV', 0);

INSERT INTO UstanovaSolskoLeto (UstanovaID, SolskoLeto, Ustvarjeno)
SELECT 1, y, make_date(y, 6, 15) FROM generate_series(SchoolYearOf(current_date) - 3, SchoolYearOf(current_date)) AS y
UNION ALL
SELECT 2, y, make_date(y, 6, 15) FROM generate_series(SchoolYearOf(current_date) - 1, SchoolYearOf(current_date)) AS y;

-- ModulTypeID: 1 program, 2 package, 3 link, 4 tool, 5 the launcher (in the catalogue, so the module
-- versions list names its exe; no tile), 6 instructions.
INSERT INTO _LoPolisMODUL (ModulID, Ime, KratekOpis, ParentModulID, CheckIfOrganizationHasPermission, CheckIfUserHasPermission, CheckIfUserIsAdministrator, ModulTypeID, TileSort) VALUES
('_OS', 'LoPolis', 'Zaganjalnik', NULL, false, false, false, 5, NULL),
('RES', 'Restavracija', 'Prehrana: abonenti, dobavnice, kuhinja in vodenje blaga', NULL, true, true, false, 2, 30),
('SOD', 'Šola', 'Dnevnik in šolska evidenca', NULL, true, true, false, 2, 20),
('TMP', 'Tempelj', 'Tedenske priprave, urnik in prostori', NULL, true, true, false, 2, 40),
('ABO', 'Abonenti', 'Prijave in odjave od obrokov', 'RES', true, true, false, 1, NULL),
('DLP', 'Dobavnice', 'Dobavnice in prevzem blaga', 'RES', true, true, false, 1, NULL),
('KUH', 'Kuhinja', 'Jedilniki in normativi', 'RES', true, true, false, 1, NULL),
('VOB', 'Vodenje blaga', 'Zaloge in skladišče', 'RES', true, true, false, 1, NULL),
('DNV', 'Dnevnik', 'Elektronski dnevnik in redovalnica', 'SOD', true, true, false, 1, NULL),
('SOL', 'Šolska evidenca', 'Učenci, oddelki in spričevala', 'SOD', true, true, false, 1, NULL),
('TPR', 'Tedenske priprave', 'Priprave na pouk', 'TMP', true, true, false, 1, NULL),
('URN', 'Urnik', 'Urnik in nadomeščanja', 'TMP', true, true, false, 1, NULL),
('PRO', 'Prostori', 'Rezervacije prostorov', 'TMP', true, true, false, 1, NULL),
('PRI', 'Prisotnost', 'Prisotnost zaposlenih', 'PRO', true, true, false, 1, NULL),
('BAN', 'Banka', 'Položnice in plačilni promet', NULL, true, true, false, 1, 50),
('UPR', 'Uprava', 'Kadrovska evidenca', NULL, true, true, false, 1, 60),
('EDC', 'Evidenca delovnega časa', 'Prihodi, odhodi in ure', NULL, true, true, false, 1, 70),
('STA', 'Statistični urad', 'Statistična poročila', NULL, true, true, false, 1, NULL),
('MAT', 'Matični urad', 'Matična knjiga in matični listi', NULL, true, true, false, 1, NULL),
('KAV', 'Kavarna', 'Forum uporabnikov', NULL, true, true, false, 1, NULL),
('POS', 'Pošta', 'Vhodna in izhodna pošta, e-arhiv', NULL, true, true, false, 1, 80),
('PNR', 'Poštni nabiralnik', 'Pošljite vprašanje podpori', NULL, false, false, false, 3, NULL),
('TIS', 'Tiskarna', 'Izpisi in obrazci', NULL, true, true, false, 1, NULL),
('TRG', 'Trgovina', 'Naročila in računi', NULL, true, true, false, 1, NULL),
('MDS', 'Modra sova', 'Novosti in pomoč', NULL, true, true, false, 1, NULL),
('DOG', 'Dogodki', 'Obvestila in dogodki', NULL, true, true, false, 1, NULL),
('NPZ', 'Nacionalno preverjanje znanja', 'Prijave in rezultati', NULL, true, true, false, 1, NULL),
('ZEL', 'Izmenjava podatkov', 'Uvoz in izvoz podatkov', NULL, true, true, false, 1, NULL),
('ZDR', 'Zdravstveni dom', 'Navodila za uporabo modulov', NULL, false, false, false, 6, 90),
('SPO', 'Sporočila', 'Prejeta in poslana sporočila', NULL, true, true, false, 1, 10),
('ISK', 'Iskalnik', 'Iskanje po podatkih', NULL, true, true, false, 4, NULL),
('ODP', 'Oddaljena pomoč', 'Povezava s podporo', NULL, false, false, false, 4, NULL),
('LGS', 'Spletna stran', 'Spletna stran podjetja', NULL, false, false, false, 3, NULL),
('WEB', 'Spletni portal', 'Spletni portal LoPolis', NULL, false, false, false, 3, NULL),
('OSK', 'Tipkovnica', 'Zaslonska tipkovnica', NULL, false, false, false, 4, NULL),
('ADM', 'Administracija', 'Uporabniki in pravice', NULL, true, true, true, 4, NULL),
('OPR', 'O programu', 'Podatki o programu', NULL, false, false, false, 4, NULL),
('LPR', 'Pripomočki', 'Pripomočki za administratorje', NULL, true, true, true, 4, NULL),
('NAP', 'Napake', 'Pregled napak', 'LPR', true, true, true, 4, NULL),
('UPD', 'Posodobitve', 'Posodobitve programa', NULL, true, true, true, 4, NULL),
('SLT', 'Šolsko leto', 'Izbira in ustvarjanje šolskega leta', NULL, true, true, false, 4, NULL);

INSERT INTO MDS_Opis (ModulID, Naziv, Opis) VALUES
('BAN', NULL, '{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 Modul {\b Banka} pripravi polo\u382?nice in uvozi izpiske banke.\par}'),
('KAV', NULL, '{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 V {\b Kavarni} se uporabniki pogovarjajo o izku\u353?njah s programom.\par}'),
('TRG', NULL, '{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 V {\b Trgovini} naro\u269?ite dodatne module.\par}'),
('DNV', NULL, '{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 {\b Dnevnik}: ure, odsotnosti in ocene.\par}'),
('SOL', NULL, '{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 {\b \u352?olska evidenca}: u\u269?enci, oddelki in spri\u269?evala.\par}'),
('SOL', 'Spričevala', 'Navodila za izpis spričeval.');

INSERT INTO Person (PersonID, Ime, Priimek, Email) VALUES
(1, 'Marija', 'Kovač', 'marija.kovac@sola.test'),
(3, 'Petra', 'Zupan', 'petra.zupan@sola'),                -- not a valid address
(4, 'Luka', 'Krajnc', 'luka.krajnc@sola.test'),
(7, 'Tina', 'Novak', 'tina.novak'),                       -- not a valid address
(8, 'Nina', 'Kos', 'nina.kos@gimnazija.test');

INSERT INTO Delavec (UstanovaID, DelavecID, Ime, Priimek, Eposta) VALUES
(1, 1, 'Marija', 'Kovač', 'marija.kovac@sola.test'),
(1, 2, 'Janez', 'Horvat', 'janez.horvat@sola.test'),
(1, 3, 'Petra', 'Zupan', 'petra.zupan@sola'),
(1, 4, 'Luka', 'Krajnc', 'luka.krajnc@sola.test'),
(1, 5, 'Ana', 'Golob', 'ana.golob@sola.test'),
(1, 6, 'Rok', 'Vidmar', 'rok.vidmar@sola.test'),
(1, 7, 'Tina', 'Novak', 'tina.novak'),
(2, 8, 'Nina', 'Kos', 'nina.kos@gimnazija.test'),
(1, 9, 'Maja', 'Rozman', 'maja.rozman@sola.test');

-- 1 administrator; 2 teacher with few rights ("old program": no PersonID); 3 invalid e-mail address;
-- 4 birthday today (36 years back keeps 29 February). GesloSpremeniti = true forces a password change.
INSERT INTO Uporab (UporabID, UporabniskoIme, Geslo, Ime, Priimek, Spol, UstanovaID, DelavecID, PersonID, ModulPravica,
                    Administrator, DatumRojstva, TipPrijaveID, CertifikatSerijskaStevilka, ActivateModuleOnLoPolisStart) VALUES
(1, 'admin', 'QP2B2icJxaaoA2Kfu1dxsXPpSwbkGl+6Flw7EwEHdgA=', 'Marija', 'Kovač', 'Ž', 1, 1, 1,
    'SPO;ISK;ADM;LPR;NAP;UPD;SLT;ABO;DLP;KUH;VOB;DNV;SOL;TPR;URN;PRO;UPR;EDC;STA;MAT;POS;TIS;MDS;DOG;NPZ;ZEL;BAN;KAV',
    true, CAST(current_date + 100 - interval '44 years' AS date), 0, NULL, NULL),
(2, 'ucitelj', 'RimqHk3TfVup7JSOAROr41NfQunLPmWg7c6TTfoo5/Q=', 'Janez', 'Horvat', 'M', 1, 2, NULL, 'SPO;DNV;TPR;URN',
    false, CAST(current_date + 200 - interval '51 years' AS date), 0, NULL, NULL),
(3, 'napacen', 'x48kGYwLiPY3mWgPGboUoCIf4kdHMhxy2kQpkZvChAQ=', 'Petra', 'Zupan', 'Ž', 1, 3, 3, 'SPO;SOL;DNV;SLT',
    false, CAST(current_date + 300 - interval '29 years' AS date), 0, NULL, NULL),
(4, 'slavljenec', 'x/V+PH0rLQnpIuBOQOvl7tspYtCn9hFMxUa8Xc5w5fM=', 'Luka', 'Krajnc', 'M', 1, 4, 4, 'SPO;KUH;ABO',
    false, CAST(current_date - interval '36 years' AS date), 0, NULL, 'SPO');
-- 5 and 6 sign in with a certificate (TipPrijaveID 1 software token, 3 CRDOP). CertifikatPrijava is the
-- SHA-256 of what the launcher sends (its Crypto.Encrypt of the certificate's Base64) for the test
-- certificate tests/LoPolis.Tests/Potrdila/zeton.cer (serial 5A01C3) for user 5, and for another
-- certificate for user 6, so user 6 is refused with the test certificate. 7 must change the password
-- and has an invalid e-mail address; 8 (school 2) changes settings and school years; 9 changes the
-- password in the settings.
INSERT INTO Uporab (UporabID, UporabniskoIme, Geslo, Ime, Priimek, Spol, UstanovaID, DelavecID, PersonID, ModulPravica,
                    Administrator, DatumRojstva, TipPrijaveID, CertifikatSerijskaStevilka, CertifikatPrijava, GesloSpremeniti) VALUES
(5, 'zeton', 'kPmS/NFy9FYy89/nSmMoY4YNgBNWyL1TcCcdDLM0ZLo=', 'Ana', 'Golob', 'Ž', 1, 5, NULL, 'SPO', false, NULL, 1,
    '5A01C3;0BAD01', 'ba38a114facb14142df164a57e576bb84553603a0e24b29aaf440305312e6177', false),
(6, 'zeton2', 'kPmS/NFy9FYy89/nSmMoY4YNgBNWyL1TcCcdDLM0ZLo=', 'Rok', 'Vidmar', 'M', 1, 6, NULL, 'SPO', false, NULL, 3,
    '5A01C3', '24f87facbb15ed8401e0b2b574faff490dc50be0fadca2742951a759a14ae980', false),
(7, 'spremeni', 'GyLxjnhPZIt0aKpjen8S+cWL88LWTU52tc4uM/fRLJA=', 'Tina', 'Novak', 'Ž', 1, 7, 7, 'SPO', false, NULL, 0, NULL, NULL, true),
(8, 'nastavitve', '8ufD9+B4rfAKDD1obudTk4m2iWCkhrTgLRJzIApsMR8=', 'Nina', 'Kos', 'Ž', 2, 8, 8, 'SPO;SLT;DNV', false, NULL, 0, NULL, NULL, false),
(9, 'geslo', '8ufD9+B4rfAKDD1obudTk4m2iWCkhrTgLRJzIApsMR8=', 'Maja', 'Rozman', 'Ž', 1, 9, NULL, 'SPO', false, NULL, 0, NULL, NULL, false);
SELECT setval(pg_get_serial_sequence('dbo.uporab', 'uporabid'), 9);

INSERT INTO UserOrganization2 (UserID, OrganizationID, IsAdministrator, SolskoLetoOd, SolskoLetoDo) VALUES
(1, 1, true, SchoolYearOf(current_date) - 3, NULL),
(3, 1, false, SchoolYearOf(current_date) - 3, NULL),
(4, 1, false, SchoolYearOf(current_date) - 1, NULL),
(7, 1, false, SchoolYearOf(current_date) - 1, NULL),
(8, 2, true, SchoolYearOf(current_date) - 1, NULL);

INSERT INTO UserSettings (UserID, MainWindowModulesAsTiles, MainWindowAllowMinimized, MainWindowHideWhenMinimized) VALUES
(1, false, true, true);

INSERT INTO MessageInterval (Interval) VALUES (60000);

INSERT INTO Sporocilo (PosiljateljID, PrejemnikID, UstanovaID, Zadeva, Besedilo, Poslano, Prebrano) VALUES
(2, 1, 1, 'Urnik za prihodnji teden', 'Prosim za pregled urnika.', localtimestamp - interval '2 hours', NULL),
(3, NULL, 1, 'Pozabljeno geslo', 'Administratorjem: prosim za novo geslo.', localtimestamp - interval '1 day', NULL),
(1, 2, 1, 'Roditeljski sestanek', 'Sestanek bo v četrtek ob 17. uri.', localtimestamp - interval '3 hours', NULL),
(1, 3, 1, 'Dobrodošli', 'Dobrodošli v LoPolisu.', localtimestamp - interval '30 days', localtimestamp - interval '29 days');

INSERT INTO _SetLoPolis (Program, Streznik, Baza, Verzija, Kljuc, PosodobitveURL)
VALUES ('LoPolis', 'updates.example', 'lopolis', '1.4.6', 'k1r8m6bw4jAaBCDqpFGH', 'http://updates.example/bindat/LoPolis/');

-- Files: MD5 and Verzija are filled by the stand-in from the served folder; unserved files stay unlisted.
-- The launcher's own files (_OS) are its exe and the updater; its libraries are not compared, so a
-- module stand-in built at another time never makes the launcher update itself.
-- The module programs are all the module stand-in (stubs/Modul, LoPolis.Modul.exe) under their own names.
INSERT INTO _LoPolisDatoteka (DatotekaID, Datoteka, Pot, Izvor) VALUES
(1, 'LoPolis_1.exe', NULL, NULL),
(6, 'LoPolis.OsnUpdate.exe', NULL, NULL),
(10, 'Sporocila.exe', NULL, 'LoPolis.Modul.exe'),
(11, 'Dnevnik.exe', NULL, 'LoPolis.Modul.exe'),
(12, 'Urnik.exe', NULL, 'LoPolis.Modul.exe'),
(13, 'Kuhinja.exe', NULL, 'LoPolis.Modul.exe'),
(14, 'Posta.exe', NULL, 'LoPolis.Modul.exe'),
(15, 'Podpora.exe', NULL, 'LoPolis.Modul.exe'),
(20, 'Navodila_SPO.html', 'Navodila', NULL),
(21, 'Navodila_DNV.html', 'Navodila', NULL),
(22, 'Navodila_SOL.html', 'Navodila', NULL),
(30, 'Predstavitev_BAN.html', 'Predstavitve', NULL),
(31, 'Predstavitev_KAV.html', 'Predstavitve', NULL);
SELECT setval(pg_get_serial_sequence('dbo._lopolisdatoteka', 'datotekaid'), 100);

INSERT INTO _LoPolisModulDatoteka (ModulID, DatotekaID, Tip, UstanovaVrstaID) VALUES
('_OS', 1, 1, NULL), ('_OS', 6, 0, NULL),
('SPO', 10, 1, NULL),
('DNV', 11, 1, NULL), ('URN', 12, 1, NULL), ('KUH', 13, 1, NULL), ('POS', 14, 1, NULL),
('ODP', 15, 1, NULL),
('SPO', 20, 2, NULL), ('DNV', 21, 2, 89), ('SOL', 22, 2, 2),
('BAN', 30, 3, NULL), ('KAV', 31, 3, NULL);

INSERT INTO LoPolisPrerequisite (LoPolisPrerequisiteID, Naziv, Opis, RegistryKeyName, RegistryValueName, RegistryKeyName2, RegistryValueName2, OperatingSystemBitnessID) VALUES
(1, 'Okolje LoPolis', 'Vrednosti, ki jih zaganjalnik zapiše ob prijavi.', 'HKEY_CURRENT_USER\LoPolis\Enviroment', '0', NULL, NULL, 1),
(2, 'Microsoft .NET Framework 4.8', 'Namestite .NET Framework 4.8.', 'HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full', 'Release', NULL, NULL, 1);

INSERT INTO LoPolisModulPrerequisite (ModulID, LoPolisPrerequisiteID) VALUES ('_OS', 1), ('KUH', 2);

INSERT INTO ps_Dokument (PostaSlovenijeDokumentID, PostaSlovenijeUstanovaID, Naziv, Prejeto, Status, ArhivDokumentID) VALUES
('6f1c2a4e-0b7d-4c59-9a51-3d2f8e7b1a01', 'PS-0001', 'Račun dobavitelja', localtimestamp - interval '1 day', 'Prejeto', NULL),
('6f1c2a4e-0b7d-4c59-9a51-3d2f8e7b1a02', 'PS-0001', 'Obvestilo ministrstva', localtimestamp - interval '2 days', 'Prejeto', NULL),
('6f1c2a4e-0b7d-4c59-9a51-3d2f8e7b1a03', 'PS-0001', 'Pogodba', localtimestamp - interval '9 days', 'Arhivirano', 501);

INSERT INTO mc_Dokument (MikrocopDokumentID, MikrocopUstanovaID, Naziv, CrtnaKoda, Opomba, Status, SkeniranjeDatum, ArhivDokumentID) VALUES
(7001, 1001, 'Vloga za vpis', 99001, NULL, 'Skenirano', localtimestamp - interval '1 day', NULL),
(7002, 1001, 'Zdravniško opravičilo', 99002, NULL, 'Skenirano', localtimestamp - interval '3 hours', NULL),
(7003, 1001, 'Pogodba o zaposlitvi', 99003, 'Podpisano', 'Arhivirano', localtimestamp - interval '20 days', 502);
