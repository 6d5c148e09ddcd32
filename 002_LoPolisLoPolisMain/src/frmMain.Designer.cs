using System;
using System.Management;

using LoPolis.LoPolisMain;


using Logos.Mediator;

using Logos.Mediator.Enums;

namespace LoPolis.LoPolisMain
{
	partial class frmMain : System.Windows.Forms.Form
	{
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
	if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsddbModuli = new System.Windows.Forms.ToolStripDropDownButton();
			this.tss1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbSporocila = new System.Windows.Forms.ToolStripButton();
			this.tsbIsci = new System.Windows.Forms.ToolStripButton();
			this.tsbNastavitve = new System.Windows.Forms.ToolStripButton();
			this.tss2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsddbPomoc = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmiPodpora_OddaljenaPomoc = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPodpora_Mail = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPodpora_SpletnaStran = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiLoPolis = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.tssPomocUporabnikom = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiTipkovnica = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbAdministracija = new System.Windows.Forms.ToolStripButton();
			this.tsbAbout = new System.Windows.Forms.ToolStripButton();
			this.tscSchoolYear = new LoPolis.LoPolisMain.Uc.Mesto.ToolStripSchoolYear();
			this.tslSolskoLeto = new System.Windows.Forms.ToolStripLabel();
			this.tsddbPripomocki = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmiAdministracija = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNapake = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPripomocki = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPosodobitve = new System.Windows.Forms.ToolStripMenuItem();
			this.tssSolskoLeto = new System.Windows.Forms.ToolStripSeparator();
			this.pMain = new System.Windows.Forms.Panel();
			this.ucModuliPloscice = new LoPolis.LoPolisMain.Uc.ucModuliPloscice();
			this.ucMesto = new LoPolis.LoPolisMain.Uc.Mesto.ucMesto();
			this.ni = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmNotification = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmiShowMainForm = new System.Windows.Forms.ToolStripMenuItem();
			this.cmiHideWhenMinimized = new System.Windows.Forms.ToolStripMenuItem();
			this.tsscms = new System.Windows.Forms.ToolStripSeparator();
			this.cmiCloseForm = new System.Windows.Forms.ToolStripMenuItem();
			this.timerSporocila = new System.Windows.Forms.Timer(this.components);
			this.ss = new System.Windows.Forms.StatusStrip();
			this.tsslUporabnik = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsslSpace = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsslMail = new System.Windows.Forms.ToolStripStatusLabel();
			this.ucModulDodatnaIzbira = new LoPolis.LoPolisMain.Uc.Mesto.ucModulDodatnaIzbira();
			this.tsMain.SuspendLayout();
			this.pMain.SuspendLayout();
			this.cmNotification.SuspendLayout();
			this.ss.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsMain
			// 
			this.tsMain.AutoSize = false;
			this.tsMain.Dock = System.Windows.Forms.DockStyle.None;
			this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsddbModuli, this.tss1, this.tsbSporocila, this.tsbIsci, this.tsbNastavitve, this.tss2, this.tsddbPomoc, this.tsbAdministracija, this.tsbAbout, this.tscSchoolYear, this.tslSolskoLeto, this.tsddbPripomocki, this.tssSolskoLeto });
			this.tsMain.Location = new System.Drawing.Point(0, 0);
			this.tsMain.Name = "tsMain";
			this.tsMain.Size = new System.Drawing.Size(1000, 39);
			this.tsMain.TabIndex = 0;
			// 
			// tsddbModuli
			// 
			this.tsddbModuli.AutoToolTip = false;
			this.tsddbModuli.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsddbModuli.Image = (System.Drawing.Image)resources.GetObject("tsddbModuli.Image");
			this.tsddbModuli.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddbModuli.Name = "tsddbModuli";
			this.tsddbModuli.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsddbModuli.Size = new System.Drawing.Size(68, 36);
			this.tsddbModuli.Text = "Moduli";
			this.tsddbModuli.Visible = false;
			// 
			// tss1
			// 
			this.tss1.Name = "tss1";
			this.tss1.Size = new System.Drawing.Size(6, 39);
			this.tss1.Visible = false;
			// 
			// tsbSporocila
			// 
			this.tsbSporocila.AutoToolTip = false;
			this.tsbSporocila.Image = global::LoPolis.LoPolisMain.Properties.Resources.sporocila_32;
			this.tsbSporocila.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tsbSporocila.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbSporocila.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSporocila.Name = "tsbSporocila";
			this.tsbSporocila.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsbSporocila.Size = new System.Drawing.Size(102, 36);
			this.tsbSporocila.Tag = "SPO";
			this.tsbSporocila.Text = "Sporočila";
			this.tsbSporocila.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsbIsci
			// 
			this.tsbIsci.AutoToolTip = false;
			this.tsbIsci.Image = global::LoPolis.LoPolisMain.Properties.Resources.isci_32;
			this.tsbIsci.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tsbIsci.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbIsci.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbIsci.Name = "tsbIsci";
			this.tsbIsci.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsbIsci.Size = new System.Drawing.Size(92, 36);
			this.tsbIsci.Tag = "ISK";
			this.tsbIsci.Text = "Iskalnik";
			this.tsbIsci.ToolTipText = "Iskalnik učencev/dijakov";
			this.tsbIsci.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsbNastavitve
			// 
			this.tsbNastavitve.AutoToolTip = false;
			this.tsbNastavitve.Image = global::LoPolis.LoPolisMain.Properties.Resources.nastavitve_32;
			this.tsbNastavitve.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tsbNastavitve.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbNastavitve.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNastavitve.Name = "tsbNastavitve";
			this.tsbNastavitve.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsbNastavitve.Size = new System.Drawing.Size(108, 36);
			this.tsbNastavitve.Text = "Nastavitve";
			this.tsbNastavitve.Click += new System.EventHandler(this.tsbNastavitve_Click);
			// 
			// tss2
			// 
			this.tss2.Name = "tss2";
			this.tss2.Size = new System.Drawing.Size(6, 39);
			// 
			// tsddbPomoc
			// 
			this.tsddbPomoc.AutoToolTip = false;
			this.tsddbPomoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiPodpora_OddaljenaPomoc, this.tsmiPodpora_Mail, this.tsmiPodpora_SpletnaStran, this.tsmiLoPolis, this.tsmiAbout, this.tssPomocUporabnikom, this.tsmiTipkovnica });
			this.tsddbPomoc.Image = global::LoPolis.LoPolisMain.Properties.Resources.podpora_32;
			this.tsddbPomoc.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tsddbPomoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddbPomoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddbPomoc.Name = "tsddbPomoc";
			this.tsddbPomoc.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsddbPomoc.Size = new System.Drawing.Size(100, 36);
			this.tsddbPomoc.Text = "Pomoč";
			this.tsddbPomoc.ToolTipText = "Pomoč uporabnikom";
			// 
			// tsmiPodpora_OddaljenaPomoc
			// 
			this.tsmiPodpora_OddaljenaPomoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiPodpora_OddaljenaPomoc.Name = "tsmiPodpora_OddaljenaPomoc";
			this.tsmiPodpora_OddaljenaPomoc.Size = new System.Drawing.Size(258, 22);
			this.tsmiPodpora_OddaljenaPomoc.Tag = "ODP";
			this.tsmiPodpora_OddaljenaPomoc.Text = "Oddaljena pomoč";
			this.tsmiPodpora_OddaljenaPomoc.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiPodpora_Mail
			// 
			this.tsmiPodpora_Mail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiPodpora_Mail.Name = "tsmiPodpora_Mail";
			this.tsmiPodpora_Mail.Size = new System.Drawing.Size(258, 22);
			this.tsmiPodpora_Mail.Tag = "PNR";
			this.tsmiPodpora_Mail.Text = "Pošlji e-pošto na: support@helpdesk.example";
			this.tsmiPodpora_Mail.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiPodpora_SpletnaStran
			// 
			this.tsmiPodpora_SpletnaStran.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiPodpora_SpletnaStran.Name = "tsmiPodpora_SpletnaStran";
			this.tsmiPodpora_SpletnaStran.Size = new System.Drawing.Size(258, 22);
			this.tsmiPodpora_SpletnaStran.Tag = "LGS";
			this.tsmiPodpora_SpletnaStran.Text = "Odpri spletno stran: www.vendor.example";
			this.tsmiPodpora_SpletnaStran.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiLoPolis
			// 
			this.tsmiLoPolis.Name = "tsmiLoPolis";
			this.tsmiLoPolis.Size = new System.Drawing.Size(258, 22);
			this.tsmiLoPolis.Tag = "WEB";
			this.tsmiLoPolis.Text = "Odpri spletni portal: www.portal.example";
			this.tsmiLoPolis.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiAbout
			// 
			this.tsmiAbout.Name = "tsmiAbout";
			this.tsmiAbout.Size = new System.Drawing.Size(258, 22);
			this.tsmiAbout.Text = "O programu";
			this.tsmiAbout.Click += new System.EventHandler(this.tsbAbout_Click);
			// 
			// tssPomocUporabnikom
			// 
			this.tssPomocUporabnikom.Name = "tssPomocUporabnikom";
			this.tssPomocUporabnikom.Size = new System.Drawing.Size(255, 6);
			// 
			// tsmiTipkovnica
			// 
			this.tsmiTipkovnica.Image = global::LoPolis.LoPolisMain.Properties.Resources.osk;
			this.tsmiTipkovnica.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiTipkovnica.Name = "tsmiTipkovnica";
			this.tsmiTipkovnica.Size = new System.Drawing.Size(258, 22);
			this.tsmiTipkovnica.Tag = "OSK";
			this.tsmiTipkovnica.Text = "Tipkovnica";
			this.tsmiTipkovnica.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsbAdministracija
			// 
			this.tsbAdministracija.AutoToolTip = false;
			this.tsbAdministracija.Image = global::LoPolis.LoPolisMain.Properties.Resources.administracija_32;
			this.tsbAdministracija.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tsbAdministracija.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbAdministracija.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAdministracija.Name = "tsbAdministracija";
			this.tsbAdministracija.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsbAdministracija.Size = new System.Drawing.Size(129, 36);
			this.tsbAdministracija.Tag = "ADM";
			this.tsbAdministracija.Text = "Administracija";
			this.tsbAdministracija.Visible = false;
			this.tsbAdministracija.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsbAbout
			// 
			this.tsbAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbAbout.AutoToolTip = false;
			this.tsbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tsbAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAbout.Name = "tsbAbout";
			this.tsbAbout.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsbAbout.Size = new System.Drawing.Size(86, 36);
			this.tsbAbout.Tag = "OPR";
			this.tsbAbout.Text = "O programu";
			this.tsbAbout.Visible = false;
			this.tsbAbout.Click += new System.EventHandler(this.tsbAbout_Click);
			// 
			// tscSchoolYear
			// 
			this.tscSchoolYear.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tscSchoolYear.AutoSize = false;
			this.tscSchoolYear.BackColor = System.Drawing.Color.Transparent;
			this.tscSchoolYear.Margin = new System.Windows.Forms.Padding(0);
			this.tscSchoolYear.Name = "tscSchoolYear";
			this.tscSchoolYear.ShowSelector = true;
			this.tscSchoolYear.Size = new System.Drawing.Size(96, 39);
			// 
			// tslSolskoLeto
			// 
			this.tslSolskoLeto.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tslSolskoLeto.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tslSolskoLeto.Name = "tslSolskoLeto";
			this.tslSolskoLeto.Size = new System.Drawing.Size(72, 36);
			this.tslSolskoLeto.Text = "Šolsko leto:";
			this.tslSolskoLeto.Visible = false;
			// 
			// tsddbPripomocki
			// 
			this.tsddbPripomocki.AutoToolTip = false;
			this.tsddbPripomocki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsddbPripomocki.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiAdministracija, this.tsmiNapake, this.tsmiPripomocki, this.tsmiPosodobitve });
			this.tsddbPripomocki.Image = (System.Drawing.Image)resources.GetObject("tsddbPripomocki.Image");
			this.tsddbPripomocki.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddbPripomocki.Name = "tsddbPripomocki";
			this.tsddbPripomocki.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.tsddbPripomocki.Size = new System.Drawing.Size(91, 36);
			this.tsddbPripomocki.Tag = "LPR";
			this.tsddbPripomocki.Text = "Pripomočki";
			this.tsddbPripomocki.Visible = false;
			this.tsddbPripomocki.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiAdministracija
			// 
			this.tsmiAdministracija.Image = global::LoPolis.LoPolisMain.Properties.Resources.administracija_32;
			this.tsmiAdministracija.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiAdministracija.Name = "tsmiAdministracija";
			this.tsmiAdministracija.Size = new System.Drawing.Size(166, 38);
			this.tsmiAdministracija.Tag = "ADM";
			this.tsmiAdministracija.Text = "Administracija";
			this.tsmiAdministracija.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiNapake
			// 
			this.tsmiNapake.Image = global::LoPolis.LoPolisMain.Properties.Resources.napake_32;
			this.tsmiNapake.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiNapake.Name = "tsmiNapake";
			this.tsmiNapake.Size = new System.Drawing.Size(166, 38);
			this.tsmiNapake.Tag = "NAP;LPR";
			this.tsmiNapake.Text = "Napake";
			this.tsmiNapake.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiPripomocki
			// 
			this.tsmiPripomocki.Image = global::LoPolis.LoPolisMain.Properties.Resources.pripomocki_32;
			this.tsmiPripomocki.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiPripomocki.Name = "tsmiPripomocki";
			this.tsmiPripomocki.Size = new System.Drawing.Size(166, 38);
			this.tsmiPripomocki.Tag = "LPR";
			this.tsmiPripomocki.Text = "Pripomočki";
			this.tsmiPripomocki.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tsmiPosodobitve
			// 
			this.tsmiPosodobitve.Image = global::LoPolis.LoPolisMain.Properties.Resources.posodobitve_32;
			this.tsmiPosodobitve.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsmiPosodobitve.Name = "tsmiPosodobitve";
			this.tsmiPosodobitve.Size = new System.Drawing.Size(166, 38);
			this.tsmiPosodobitve.Tag = "UPD";
			this.tsmiPosodobitve.Text = "Posodobitve";
			this.tsmiPosodobitve.Click += new System.EventHandler(this.tsbModul_Click);
			// 
			// tssSolskoLeto
			// 
			this.tssSolskoLeto.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tssSolskoLeto.Name = "tssSolskoLeto";
			this.tssSolskoLeto.Size = new System.Drawing.Size(6, 39);
			this.tssSolskoLeto.Visible = false;
			// 
			// pMain
			// 
			this.pMain.AutoSize = true;
			this.pMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pMain.Controls.Add(this.ucModuliPloscice);
			this.pMain.Controls.Add(this.ucMesto);
			this.pMain.Location = new System.Drawing.Point(0, 39);
			this.pMain.Margin = new System.Windows.Forms.Padding(0);
			this.pMain.Name = "pMain";
			this.pMain.Size = new System.Drawing.Size(750, 840);
			this.pMain.TabIndex = 1;
			// 
			// ucModuliPloscice
			// 
			this.ucModuliPloscice.BackColor = System.Drawing.Color.Gainsboro;
			this.ucModuliPloscice.Location = new System.Drawing.Point(0, 420);
			this.ucModuliPloscice.Margin = new System.Windows.Forms.Padding(0);
			this.ucModuliPloscice.Name = "ucModuliPloscice";
			this.ucModuliPloscice.Size = new System.Drawing.Size(750, 420);
			this.ucModuliPloscice.TabIndex = 7;
			this.ucModuliPloscice.MestoClick += new ucMestoEventHandler(MestoClick);
			// 
			// ucMesto
			// 
			this.ucMesto.BackgroundImage = (System.Drawing.Image)resources.GetObject("ucMesto.BackgroundImage");
			this.ucMesto.Location = new System.Drawing.Point(0, 0);
			this.ucMesto.Margin = new System.Windows.Forms.Padding(0);
			this.ucMesto.Name = "ucMesto";
			this.ucMesto.Size = new System.Drawing.Size(750, 420);
			this.ucMesto.TabIndex = 0;
			this.ucMesto.Click += new System.EventHandler(this.ucMesto_Click);
			this.ucMesto.MestoClick += new ucMestoEventHandler(MestoClick);
			// 
			// ni
			// 
			this.ni.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.ni.BalloonTipTitle = "Lo.Polis";
			this.ni.ContextMenuStrip = this.cmNotification;
			this.ni.Icon = (System.Drawing.Icon)resources.GetObject("ni.Icon");
			this.ni.Text = "Lo.Polis";
			this.ni.DoubleClick += new System.EventHandler(this.ni_DoubleClick);
			// 
			// cmNotification
			// 
			this.cmNotification.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmiShowMainForm, this.cmiHideWhenMinimized, this.tsscms, this.cmiCloseForm });
			this.cmNotification.Name = "cmNotification";
			this.cmNotification.Size = new System.Drawing.Size(212, 76);
			this.cmNotification.Opening += new System.ComponentModel.CancelEventHandler(this.cmNotification_Opening);
			// 
			// cmiShowMainForm
			// 
			this.cmiShowMainForm.Name = "cmiShowMainForm";
			this.cmiShowMainForm.Size = new System.Drawing.Size(211, 22);
			this.cmiShowMainForm.Text = "Prikaži okno";
			this.cmiShowMainForm.Click += new System.EventHandler(this.ni_DoubleClick);
			// 
			// cmiHideWhenMinimized
			// 
			this.cmiHideWhenMinimized.Checked = true;
			this.cmiHideWhenMinimized.CheckOnClick = true;
			this.cmiHideWhenMinimized.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cmiHideWhenMinimized.Name = "cmiHideWhenMinimized";
			this.cmiHideWhenMinimized.Size = new System.Drawing.Size(211, 22);
			this.cmiHideWhenMinimized.Text = "Skrij ko je minimirano";
			this.cmiHideWhenMinimized.Click += new System.EventHandler(this.cmiHideWhenMinimized_Click);
			// 
			// tsscms
			// 
			this.tsscms.Name = "tsscms";
			this.tsscms.Size = new System.Drawing.Size(208, 6);
			// 
			// cmiCloseForm
			// 
			this.cmiCloseForm.Image = global::LoPolis.LoPolisMain.Properties.Resources.preklici_brisi;
			this.cmiCloseForm.Name = "cmiCloseForm";
			this.cmiCloseForm.Size = new System.Drawing.Size(211, 22);
			this.cmiCloseForm.Text = "Zaključi delo z Lo.Polisom";
			this.cmiCloseForm.Click += new System.EventHandler(this.cmiCloseForm_Click);
			// 
			// timerSporocila
			// 
			this.timerSporocila.Interval = 1800000;
			this.timerSporocila.Tick += new System.EventHandler(this.timerSporocila_Tick);
			// 
			// ss
			// 
			this.ss.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsslUporabnik, this.tsslSpace, this.tsslMail });
			this.ss.Location = new System.Drawing.Point(0, 730);
			this.ss.Name = "ss";
			this.ss.Size = new System.Drawing.Size(1030, 22);
			this.ss.SizingGrip = false;
			this.ss.TabIndex = 6;
			this.ss.Text = "statusStrip1";
			// 
			// tsslUporabnik
			// 
			this.tsslUporabnik.Name = "tsslUporabnik";
			this.tsslUporabnik.Size = new System.Drawing.Size(0, 17);
			// 
			// tsslSpace
			// 
			this.tsslSpace.Name = "tsslSpace";
			this.tsslSpace.Size = new System.Drawing.Size(1015, 17);
			this.tsslSpace.Spring = true;
			// 
			// tsslMail
			// 
			this.tsslMail.ActiveLinkColor = System.Drawing.Color.OrangeRed;
			this.tsslMail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tsslMail.Image = global::LoPolis.LoPolisMain.Properties.Resources.sporocila_nova;
			this.tsslMail.IsLink = true;
			this.tsslMail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.tsslMail.LinkColor = System.Drawing.Color.Firebrick;
			this.tsslMail.Name = "tsslMail";
			this.tsslMail.Size = new System.Drawing.Size(156, 17);
			this.tsslMail.Text = " Prejeli ste nova sporočila";
			this.tsslMail.Visible = false;
			this.tsslMail.VisitedLinkColor = System.Drawing.Color.Firebrick;
			this.tsslMail.Click += new System.EventHandler(this.tsslMail_Click);
			// 
			// ucModulDodatnaIzbira
			// 
			this.ucModulDodatnaIzbira.AutoSize = true;
			this.ucModulDodatnaIzbira.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ucModulDodatnaIzbira.BackColor = System.Drawing.Color.LightBlue;
			this.ucModulDodatnaIzbira.Location = new System.Drawing.Point(750, 39);
			this.ucModulDodatnaIzbira.Margin = new System.Windows.Forms.Padding(0);
			this.ucModulDodatnaIzbira.Name = "ucModulDodatnaIzbira";
			this.ucModulDodatnaIzbira.Padding = new System.Windows.Forms.Padding(1);
			this.ucModulDodatnaIzbira.Size = new System.Drawing.Size(248, 107);
			this.ucModulDodatnaIzbira.TabIndex = 5;
			this.ucModulDodatnaIzbira.Visible = false;
			this.ucModulDodatnaIzbira.MestoClick += new ucMestoEventHandler(MestoClick);
			// 
			// frmMain
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(1030, 752);
			this.Controls.Add(this.pMain);
			this.Controls.Add(this.ucModulDodatnaIzbira);
			this.Controls.Add(this.tsMain);
			this.Controls.Add(this.ss);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lo.Polis";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.pMain.ResumeLayout(false);
			this.cmNotification.ResumeLayout(false);
			this.ss.ResumeLayout(false);
			this.ss.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ToolStrip tsMain;
		private System.Windows.Forms.Panel pMain;
		private System.Windows.Forms.NotifyIcon ni;
		private System.Windows.Forms.ContextMenuStrip cmNotification;
		private System.Windows.Forms.ToolStripMenuItem cmiShowMainForm;
		private System.Windows.Forms.ToolStripMenuItem cmiCloseForm;
		private System.Windows.Forms.ToolStripSeparator tsscms;
		private System.Windows.Forms.ToolStripMenuItem cmiHideWhenMinimized;
		private Uc.Mesto.ucMesto ucMesto;
		private Uc.Mesto.ucModulDodatnaIzbira ucModulDodatnaIzbira;
		private System.Windows.Forms.ToolStripButton tsbSporocila;
		private System.Windows.Forms.ToolStripSeparator tss2;
		private System.Windows.Forms.ToolStripButton tsbNastavitve;
		private System.Windows.Forms.ToolStripButton tsbAdministracija;
		private System.Windows.Forms.Timer timerSporocila;
		private System.Windows.Forms.StatusStrip ss;
		private System.Windows.Forms.ToolStripButton tsbAbout;
		private System.Windows.Forms.ToolStripStatusLabel tsslMail;
		private System.Windows.Forms.ToolStripStatusLabel tsslUporabnik;
		private System.Windows.Forms.ToolStripStatusLabel tsslSpace;
		private System.Windows.Forms.ToolStripDropDownButton tsddbPripomocki;
		private System.Windows.Forms.ToolStripMenuItem tsmiPosodobitve;
		private System.Windows.Forms.ToolStripMenuItem tsmiNapake;
		private System.Windows.Forms.ToolStripMenuItem tsmiPripomocki;
		private System.Windows.Forms.ToolStripDropDownButton tsddbPomoc;
		private System.Windows.Forms.ToolStripMenuItem tsmiPodpora_OddaljenaPomoc;
		private System.Windows.Forms.ToolStripMenuItem tsmiPodpora_Mail;
		private System.Windows.Forms.ToolStripMenuItem tsmiPodpora_SpletnaStran;
		private System.Windows.Forms.ToolStripLabel tslSolskoLeto;
		private System.Windows.Forms.ToolStripSeparator tssSolskoLeto;
		private System.Windows.Forms.ToolStripMenuItem tsmiLoPolis;
		private System.Windows.Forms.ToolStripSeparator tssPomocUporabnikom;
		private System.Windows.Forms.ToolStripMenuItem tsmiTipkovnica;
		private System.Windows.Forms.ToolStripDropDownButton tsddbModuli;
		private System.Windows.Forms.ToolStripSeparator tss1;
		private System.Windows.Forms.ToolStripButton tsbIsci;
		private Uc.ucModuliPloscice ucModuliPloscice;
		private System.Windows.Forms.ToolStripMenuItem tsmiAdministracija;
		private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
		private LoPolis.LoPolisMain.Uc.Mesto.ToolStripSchoolYear tscSchoolYear;
	}
}
