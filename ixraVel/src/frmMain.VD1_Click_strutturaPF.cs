/*
 * Reacts to clicks and toolbar commands in the frmMain views and panels that edit
 * struttura_platformframe and its clParete_PlatformFrame objects, plus the project, login,
 * licence, import and help menu entries. VD1_Click reads the label of the entity under the cursor.
 * It splits that label into a type and numbers, then refills PG1, changes the current
 * clParete_PlatformFrame or shows a verification report. The toolstrip handlers use each item's
 * Tag string as a command: they change the Pareti list and keep the VD2 drawing, the tree from
 * compila_TV and PG1 in step with it. State shared between handlers lives in fields:
 * struttura_platformframe, parete_PF_glob, Glob_mode, SelectingMode, PG1.Tag and
 * Progetto.settings.
 */
using System;
using System.Management;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.DirectoryServices;
using System.IO;


using ixraVel.Properties;
using AxVDProLib5;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;		 

using VDProLib5;

namespace ixraVel
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Left-click handler for VD1. It picks the 3D entity at the cursor and reads its Label.
		/// Dimension labels go to the status bar. Other labels have the form "type-num-wall" and
		/// choose what happens next. Any exception thrown during the dispatch is caught and
		/// ignored, so a failed lookup or redraw leaves the view as it was.
		/// </summary>
		private void VD1_Click(object sender, _DVdrawEvents_LeftMouseButtonDownEvent e)
		{
             vdFigure fig;
             Double[] cc1 = new double[3];

             // CursorPos arrives as an object and is cast to a three-element double array, which
             // is used as the pick point for Get3dEntityFromPOINT.
             cc1 = ((double[])(Object)VD1.CursorPos);
			string label="";
            fig = VD1.ActiveDocument.Get3dEntityFromPOINT(cc1);
			
			if (fig != null)
			{
				try
				{
                    // For a VDDIMENSION entity with a label, only the status bar changes and the
                    // handler stops before any label parsing.
                    if (fig.Type.ToString() == "VDDIMENSION" && fig.Label != null)
                    {
                        this.statusbar_VD1_label.Text = "Stile quota : " + fig.Label;
                        return;
                    }
                    label = fig.Label;
					this.tsMsgBottom.Text=label;

                    if (label == null) return;
                    if (label == "") return;
                    // A "show " prefix is stripped and the rest goes to the status bar, then that
                    // rest is still parsed: "show piano-2" ends up calling compila_PG1_piano(2).
                    if (label.StartsWith("show "))
                    {
                        label = label.Replace("show ", "");
                        this.statusbar_VD1_label.Text = label;
                    }
					
					// Label layout, split on '-': for "VR_maschio-3-7", type is "VR_maschio", num
					// is 3 and parete_PF_num is 7. A label without a second field keeps num at -1.
					string[] splt=label.Split(new char[] {'-'});
					string type=splt[0];
                    int num = -1;
					if (splt.Length>1) 
						num=clFunctionsGen.func_converti_string_to_int(splt[1]);

                    int parete_PF_num = -1;
					if (splt.Length>2) 
						parete_PF_num=clFunctionsGen.func_converti_string_to_int(splt[2]);

					// Every type branch below needs num above -1, so labels with no number, or
					// with a number converted to -1 or less, only update tsMsgBottom.
					if (num > -1)
					{
						if (type== "piano")
						{
							compila_PG1_piano(num);
							imposta_menu_VD(type, num);
						}
						
						if (type=="cordone")
						{
							compila_PG1("saldatura",0,num);
						}

                        if (type == "VR_cerchiaturaAT")
                        {
                            // The VR_ types look up the clParete_PlatformFrame by the third label
                            // field and, for openings, the clApertura by the second; if either
                            // lookup fails the click does nothing more.
                            clParete_PlatformFrame parete = clFunctionsGen.func_find_paretePF("", parete_PF_num, ref struttura_platformframe.Pareti);
                            if (parete == null) return;
                            clApertura ap = clFunctionsGen.func_find_apertura("", num, ref parete.Aperture);
                            if (ap == null) return;
                            XmlNode nw = clFunctionsGen.apertura_get_xmlnode_sintesi_verifiche(ap,parete);
                            show_report_WB(ref nw, true, ref RTB_verifica, "");
                        }

                        if (type == "VR_cordolo")
                        {
                            clParete_PlatformFrame parete = clFunctionsGen.func_find_paretePF("", parete_PF_num, ref struttura_platformframe.Pareti);
                            if (parete == null) return;
                            XmlNode nw = clFunctionsGen.cordolo_aperture_get_xmlnode_sintesi_verifiche(parete);
                            show_report_WB(ref nw, true, ref RTB_verifica, "");
                        }

                        if (type == "VR_maschio")
                        {
                            clParete_PlatformFrame parete = clFunctionsGen.func_find_paretePF("", parete_PF_num, ref struttura_platformframe.Pareti);
                            if (parete == null) return;
                            // For VR_maschio, the report is skipped when parete.tag is "std".
                            // Otherwise parete_get_xmlnode_sintesi_verifiche runs on the
                            // clParete_PlatformFrame passed by ref, and the report is then drawn
                            // from parete.xVerifiche rather than from the returned node.
                            if (parete.tag != "std")
                            {
                                XmlNode nw = clFunctionsGen.parete_get_xmlnode_sintesi_verifiche(ref parete, struttura_platformframe.bcalcolata);
                                show_report_WB(ref parete.xVerifiche, true, ref RTB_verifica, "");
                            }
                        }


                        if (type == "filofisso")
                        {
                            // While picking the two fili of a new clParete_PlatformFrame
                            // (SelectingMode "fili_parete" in struttura_PF mode), each click on a
                            // filofisso fills filo_in first and filo_fin second.
                            if (this.SelectingMode == "fili_parete" && Glob_mode == "struttura_PF")
                            {
                                clFilo fi = clFunctionsGen.func_Find_filofisso("", num, ref struttura_platformframe.Fili);
                                // The three checks run in this order on purpose. With both ends at
                                // numero 0, a click on filo 4 fails the first check, so filo_in
                                // becomes 4 and filo_fin is left empty. A second click on filo 9
                                // passes the first check and sets filo_fin to 9. The third check
                                // then also passes in that same click and ends the selection mode.
                                if (this.parete_PF_glob.filo_in.numero > 0 && this.parete_PF_glob.filo_fin.numero==0) 
                                {
                                    this.parete_PF_glob.filo_fin = fi;

                                    this.parete_PF_glob.func_geometria_da_fili();
                                    disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref VD1);
                                    disegna_struttura_platform_frame(ref this.struttura_platformframe, ref VD2, false);
                                    compila_PG1_paretePF("");
                                }

                                if (this.parete_PF_glob.filo_in.numero == 0) 
                                {
                                    this.parete_PF_glob.filo_in = fi;

                                    this.parete_PF_glob.func_geometria_da_fili();
                                    disegna_struttura_platform_frame_2D(ref this.struttura_platformframe, ref VD1);
                                    disegna_struttura_platform_frame(ref this.struttura_platformframe, ref VD2, false);
                                    compila_PG1_paretePF("");
                                }

                                // Once both ends have a positive numero, selection mode is
                                // cleared, so later clicks on a filofisso fall to the compila_PG1
                                // branch instead.
                                if (this.parete_PF_glob.filo_in.numero > 0 && this.parete_PF_glob.filo_fin.numero > 0)
                                {
                                    this.SelectingMode = "";
                                    disegna_parete_PF_2D(this.parete_PF_glob, ref VD1, true, true, false);
                                    disegna_struttura_platform_frame(ref this.struttura_platformframe, ref VD2, false);
                                    compila_PG1_paretePF("");
                                }

                            }
                            else
                            {
                                compila_PG1(type, num, 0);
                            }
                        }


						
					}
                    

				}
				catch
				{}
			}
		}

		
		/// <summary>
		/// Syncs the VD2 axis display with the tsbVD2_showAxis button. In "nodi" mode with a
		/// UnioneGlob, it draws a reference system for each clTrave. Otherwise it shows the WCS
		/// icon, and unchecking removes the clTrave drawings again.
		/// </summary>
		private void check_axis()
		{
			if (tsbVD2_showAxis.Checked==true)
			{
                if (Glob_mode == "nodi" && UnioneGlob!=null)
                { 
                    VD2.ShowWCSAxis = VdConstUCSIcon.vdDesignMode;
                    
                    // Entries that are null or have esiste equal to 0 are skipped, so only
                    // existing clTrave objects get an axis drawing.
                    for (int i = 0; i < UnioneGlob.travi.Count; i++)
                    { 
                        clTrave tr = UnioneGlob.travi[i];
                        if (tr != null)
                            if(tr.esiste !=0)
                        clFunctionDisegna.disegna_SistRif_Trave(ref tr, ref VD2, Glob_mode,2, UnioneGlob.Transformations);            
                    }

                }
                else
                {
                    VD2.ShowWCSAxis = VdConstUCSIcon.vdWCS;
                }
                VD2.Redraw();
			} 
			else
			{
				VD2.ShowWCSAxis = VdConstUCSIcon.vdDesignMode;
				VD2.Redraw();
                if (Glob_mode == "nodi" && UnioneGlob != null)
                {
                    clFunctionDisegna.delete_disegno_sistrif_travi(ref VD2);
                }

			}
		}
		private void VD2_CoordMouseMove(object sender, _DVdrawEvents_CoordMouseMoveEvent e)
		{
			
		}

		private void toolStripButton22_Click(object sender, System.EventArgs e)
		{
			
			vdFigure fig;
            // Picks the VD2 entity at the point returned by Utility.GetPoint and turns on its
            // grips; a null label is treated as empty.
            fig = VD2.ActiveDocument.Get3dEntityFromPOINT(VD2.Utility.GetPoint());
			string label="";
			if (fig != null)
			{
				label=fig.Label ?? "";
				fig.ShowGrips =true;
				
				string[] splt=label.Split(new char[] {'-'});
				
			}
		}

		private void toolStripButton23_Click(object sender, System.EventArgs e)
		{
			string f = System.Windows.Forms.Application.StartupPath +"\\files\\pianta1.dxf";
            f = Progetto.dxf_pianta_tipo;
			// PG1 is switched to the "import_da_dxf" page before the import, and the file imported
			// is Progetto.dxf_pianta_tipo.
			this.compila_PG1("import_da_dxf",0,0);
			this.Importa_struttura_PF_da_DXF(f);

		}

		/// <summary>
		/// Command dispatcher for the VD1 toolstrip. The switch matches exact Tag strings. The
		/// checks after it match tags by prefix ("paretePF|delete", "paretePF|addapertura",
		/// "paretePF|explode"), so one item can be handled by both parts only if its tag fits both.
		/// </summary>
		private void toolStripVD1_strutturaPF_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

            // Items without a Tag are ignored; every later step calls Tag.ToString().
            if (e.ClickedItem.Tag == null) return;
           
			string que = e.ClickedItem.Tag.ToString();
            

			switch(que)
			{

				case "intersezioni_parete_ONOFF":
				
					this.disegna_parete_PF_2D(this.parete_PF_glob, ref this.VD1,true, true,false);					  
					break;

				case "ZoomE":
					clFunctionDisegna.VD_zoom_E(ref this.VD1, 0d, 5d); 
					break;

				case "Refresh":
					this.VD1.Refresh();
					this.VD1.Redraw();
					break;
				
				case "ZoomW":
					this.VD1.CommandAction.Zoom("W", "USER", "USER");
					break;

				case "VD1Rotate":
					this.VD1.CommandAction.View3D("VROT");
                    
					break;

                case "quota_lineare":
                    this.func_disegna_quota_lineare(ref this.VD1);
					break;
				
				case "delete_PF":

                    // Deletes the current clParete_PlatformFrame after a Yes/No/Cancel prompt;
                    // anything but Yes leaves the model and the drawing unchanged.
                    if (this.parete_PF_glob == null) break;

                    string msg = "Sei sicuro di voler eliminare la parete n. " + this.parete_PF_glob.numero.ToString() + " al piano " + this.parete_PF_glob.piano.ToString() + "?";
                    DialogResult result = MessageBox.Show(msg, "elimina parete", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes) break;

					// The numero is saved before parete_PF_glob is set to null, because the VD2
					// entity search below needs it.
					int num = this.parete_PF_glob.numero;
					this.struttura_platformframe.Pareti.Remove(this.parete_PF_glob);
					this.parete_PF_glob = new clParete_PlatformFrame();
                    this.parete_PF_glob = null;
					this.compila_TV("");

                    bool eliminato = false;
					// Removes the VD2 entity for this numero. The loop stops at the first match,
					// right after RemoveItem, so it never goes on enumerating a collection it has
					// just changed.
					foreach (vdFigure fig in this.VD2.ActiveDocument.Entities)
					{
						if (fig != null)
						{

							string label2 = fig.Label;

                            if (label2 != null && label2.StartsWith("paretePF"))
							{
								// Matching is exact on the text after the prefix: "paretePF-12"
								// gives "12", which matches numero 12 but not numero 1.
								if (label2.Replace("paretePF-","") == num.ToString())
								{


                                    this.VD2.ActiveDocument.Entities.RemoveItem(fig); eliminato = true;
                                    disegna_parete_verso_elimina(ref this.VD2);
                                    this.VD2.Redraw();
                                    this.VD2.Refresh();

                                    break;
								}

							}
						}
					}

                    // If no labelled entity was found, the whole structure is redrawn on VD2 so
                    // the deleted item disappears anyway.
                    if (!eliminato) disegna_struttura_platform_frame(ref this.struttura_platformframe, ref this.VD2, false);
                        


                    this.clear_VD1();
                    // If PG1 is showing a paretePF page, it goes back to the "pareti" list so it
                    // no longer shows the deleted object.
                    if (this.PG1.Tag != null)
                    {
                        if (this.PG1.Tag.ToString().StartsWith("paretePF"))
                        {
                            this.compila_PG1("pareti", 0, 0);
                        }
                    }

                    this.clear_VD1();
					this.compila_TV("struttura_PF");
					break;

				case "disegna_MegaParete":
					break;

				case "filifissi|add":
					this.func_add_new_filofisso_PG(true);
					break;	

				case "pareti|add":
					this.func_add_new_parete_PG("");
					break;

				case "paretePF|inverti":

					this.func_paretePF_inverti_verso(this.parete_PF_glob,true);
					this.disegna_parete_PF_2D(this.parete_PF_glob, ref this.VD1, true, true, false);
					this.disegna_parete_PF_3D(this.parete_PF_glob, ref this.VD2);
					break;
				
					
				case "show_tab_componenti":
					break;

				case "paretePF|add":
					this.func_add_new_parete_PG("");
					break;
					
				case "disegna_parete_sup":
					break;

				case "stampa_dxf":

                        // These demo checks use return, not break, so they also skip the prefix
                        // checks after the switch.
                        if (Auth_PF == 0 && this.Glob_mode == "struttura_PF" && struttura_platformframe.tipo==0)
                        {
                            MessageBox.Show("La stampa dxf/dwg non è attiva nella versione demo del modulo platform-frame"); return;
                        }

                        if (Auth_BH == 0 && this.Glob_mode == "struttura_PF" && struttura_platformframe.tipo == 1)
                        {
                            MessageBox.Show("La stampa dxf/dwg non è attiva nella versione demo del modulo blockhaus"); return;
                        }

                        
                        string label = "";

                    try
                    {

                        label = "";

                        // The export label defaults to vd1ToolStripMenuItem.Tag and is only
                        // replaced when VD1.Tag starts with "paretePF" in struttura_PF mode with a
                        // current clParete_PlatformFrame.
                        if (this.VD1.Tag != null)
                        {

                            if (this.vd1ToolStripMenuItem.Tag != null)
                                label = this.vd1ToolStripMenuItem.Tag.ToString();


                            if (this.VD1.Tag.ToString().StartsWith("paretePF") && Glob_mode == "struttura_PF" && parete_PF_glob != null)

                                label = "parete_2D-num_" + parete_PF_glob.numero.ToString() + "-piano_" + parete_PF_glob.piano.ToString();

                            // This test runs after the general one, so for tag "std" the name
                            // "parete_std_2D-num_5" replaces "parete_2D-num_5-piano_2".
                            if (this.VD1.Tag.ToString().StartsWith("paretePF") && Glob_mode == "struttura_PF" && parete_PF_glob != null && parete_PF_glob.tag=="std")
                            
                                label = "parete_std_2D-num_" + parete_PF_glob.numero.ToString();
                            
                        }

                        // Any exception thrown while choosing the label or saving is caught and
                        // shown to the user with its message.
                        salva_DWG("dwgdxf", ref this.VD1, label, true, true, false, true);
                        

                    }
                    catch(Exception esave)
                    {
                        MessageBox.Show("Impossibile salvare in formato dxf/dwg.\n " + esave.Message);

                    }
					break;

				// The item's Tag is swapped to the opposite command, so the next click on the same
				// item runs the other case and toggles the setting back.
				case "save_auto_on":
					Progetto.settings.SaveAuto = true;
					e.ClickedItem.Text = "SaveAuto ON";
					e.ClickedItem.Tag = "save_auto_off";
					e.ClickedItem.ToolTipText = "salvataggio automatico dati ATTIVO : disattiva";
					break;

				case "save_auto_off":
					Progetto.settings.SaveAuto = false;
					e.ClickedItem.Text = "SaveAuto OFF";
					e.ClickedItem.Tag = "save_auto_on";
					e.ClickedItem.ToolTipText = "salvataggio automatico dati NON ATTIVO : attiva";

					break;

				// Turning automatic verification off re-enables the manual
				// verificaToolStripMenuItem; turning it on disables that item again.
				case "ver_auto_off":
					Progetto.settings.VerAuto = false;
					
					this.verificaToolStripMenuItem.Text="Verifica unione";
					this.verificaToolStripMenuItem.Enabled = true;
					e.ClickedItem.Text = "Ver.Auto OFF";
					e.ClickedItem.Tag = "ver_auto_on";
					e.ClickedItem.ToolTipText = "verifica automatica NON ATTIVA : attiva";
					break;

				case "ver_auto_on":
					Progetto.settings.VerAuto = true;

					this.verificaToolStripMenuItem.Text="Verifica (autom.)";
					this.verificaToolStripMenuItem.Enabled = false;
					e.ClickedItem.Text = "Ver.Auto ON";
					e.ClickedItem.Tag = "ver_auto_off";
					e.ClickedItem.ToolTipText = "verifica automatica ATTIVA : disattiva";
					break;


			}

            if (e.ClickedItem.Tag.ToString().StartsWith("paretePF|delete"))
            {

                int num=0;
                // The number follows "paretePF|delete-": the tag "paretePF|delete-7" gives 7. A
                // tag without '-' keeps num at 0.
                if (e.ClickedItem.Tag.ToString().Contains("-"))
                { 
                    num = clFunctionsGen.func_converti_string_to_int(e.ClickedItem.Tag.ToString().Replace("paretePF|delete-", ""));
                }
                
                // The clParete_PlatformFrame is looked up by number; if it is not found, nothing
                // is asked or removed.
                clParete_PlatformFrame p = clFunctionsGen.func_find_paretePF("", num, ref this.struttura_platformframe.Pareti); 
                if (p == null) return;



                string msg = "Sei sicuro di voler eliminare la parete n. " + p.numero.ToString() + " al piano " + p.piano.ToString() + "?";
                DialogResult result1 = MessageBox.Show(msg, "elimina parete", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result1 != DialogResult.Yes) return;
                this.struttura_platformframe.Pareti.Remove(p);
                this.compila_TV("");

                bool eliminato = false;
                foreach (vdFigure fig in this.VD2.ActiveDocument.Entities)
                {
                    if (fig != null)
                    {

                        string label2 = fig.Label;
                        
                        if (label2 != null && label2.StartsWith("paretePF"))
                        {
                            // The VD2 entity is matched on p.numero, with the same exact-text rule
                            // and first-match stop as the delete_PF case.
                            if (label2.Replace("paretePF-", "") == p.numero.ToString())
                            {
                                this.VD2.ActiveDocument.Entities.RemoveItem(fig); eliminato = true;
                                disegna_parete_verso_elimina(ref this.VD2); 

                                this.VD2.Redraw();
                                this.VD2.Refresh();

                                break;
                            }

                        }
                    }
                }
                if (!eliminato) disegna_struttura_platform_frame(ref this.struttura_platformframe, ref this.VD2, false);

                this.clear_VD1();

                // parete_PF_glob is replaced by a new empty object only if it had the deleted
                // number, so a different current item survives the delete.
                if (this.parete_PF_glob!=null)
                {
                    if (this.parete_PF_glob.numero == num)
                        this.parete_PF_glob = new clParete_PlatformFrame();
                }

                if (this.PG1.Tag != null)
                {

                    if (this.PG1.Tag.ToString().StartsWith("paretePF"))
                    {
                        this.compila_PG1("pareti", 0, 0);
                    }
                }



                // For tipo 2 the tree is rebuilt once more at the end of the delete.
                if (this.struttura_platformframe != null)
                    if (this.struttura_platformframe.tipo == 2)
                    {
                        this.compila_TV("");
                    }

            }


            // Adds an opening to the current clParete_PlatformFrame and re-checks its geometry. It
            // then opens the "aperture" section of PG1 and redraws the 3D view.
            if (e.ClickedItem.Tag.ToString().StartsWith("paretePF|addapertura") && this.parete_PF_glob!=null && Glob_mode == "struttura_PF")
            {

                this.func_add_new_apertura_parete(ref this.parete_PF_glob);
                 verifica_geometria_parete_PF(this.parete_PF_glob, ref this.VD2, true);
                this.vocePG_paretePF = "aperture";
                this.vocePG_paretePF_2 = "";
                this.compila_PG1_paretePF(("geometria_pareti"));
                disegna_parete_PF_3D(this.parete_PF_glob, ref this.VD2);
                
            }

			if (e.ClickedItem.Tag.ToString().StartsWith("paretePF|explode") && this.parete_PF_glob!=null && Glob_mode == "struttura_PF")
			{
                
                // parete_explode_List returns the clParete_PlatformFrame objects produced from the
                // current one; a null or empty list ends the handler with no redraw.
                List<clParete_PlatformFrame> lp = clFunctionsGen.parete_explode_List(ref this.parete_PF_glob, ref this.struttura_platformframe,-1);
				if (lp==null) return;
				if (lp.Count==0) return;

				foreach(clParete_PlatformFrame p in lp)
				{

				   // Each returned item is looked up again in Pareti by numero, and only the
				   // instance found there is verified and drawn.
				   clParete_PlatformFrame original=clFunctionsGen.func_find_paretePF("",p.numero,ref this.struttura_platformframe.Pareti);
				   if (original !=null)
				   {
					   this.verifica_geometria_parete_PF(original, ref this.VD2, true);
					   this.disegna_parete_PF_3D(original, ref this.VD2);
				   }
					
				}

                // The current clParete_PlatformFrame is verified and redrawn last, with PG1 opened
                // on the same "aperture" section as after adding an opening.
                this.verifica_geometria_parete_PF(this.parete_PF_glob, ref this.VD2, true);
                this.vocePG_paretePF = "aperture";
                this.vocePG_paretePF_2 = "";
                this.compila_PG1_paretePF(("geometria_pareti"));
                disegna_parete_PF_3D(this.parete_PF_glob, ref this.VD2);

            }


		}

		private void tsb_strutturaPF_VD2_2D_Click(object sender, System.EventArgs e)
		{
            // Switches to the 2D view setting before redrawing, so the redraw uses the new view.
            func_imposta_ViewPF("2d");
            disegna_struttura_platform_frame(ref this.struttura_platformframe, ref this.VD2, false);
        }


        /// <summary>
        /// Fills the VD2 colormap combo with eight base entries, plus three more when
        /// struttura_platformframe.tipo is 2; any earlier selection is lost by the Clear.
        /// </summary>
        private void compila_cmbColormapVD2(string mode)
        {
            
            cmbColormapVD2.Items.Clear();
            cmbColormapVD2.Items.AddRange(new object[] { "no colormap (default)", "parete tipo", "classe di servizio", "carico vento diretto (SI/NO)", "carico vento falda (SI/NO)", "carico solaio (SI/NO)", "esterna/interna" });
            // calcolo_vento_auto selects this entry by its exact text, so changing this string
            // stops that selection from happening.
            cmbColormapVD2.Items.Add("coeff. cp vento");

            if (struttura_platformframe.tipo == 2)
            {
                cmbColormapVD2.Items.Add("tipo appoggio");
                cmbColormapVD2.Items.Add("giunz.pannelli");
                cmbColormapVD2.Items.Add("giunz.estremità");
            }
        }

		/// <summary>
		/// Command dispatcher for the structure toolstrip. Only calcolo_vento_auto sets msg, and a
		/// non-empty msg is logged on struttura_platformframe after the switch.
		/// </summary>
		private void toolstrip_struttura_platformframe_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			string msg="";
            int i;
            String que = "";
            if (e.ClickedItem.Tag == null) return; 
            que = e.ClickedItem.Tag.ToString();

			string label="";
			switch(que)
			{
				case "calcolo_vento_auto":

					this.compila_PG1("dati_calcolo_vento",0, 0);
					msg=clFunctionsGen.struttura_calcola_carico_vento_automatico(this.struttura_platformframe, Progetto,0,0, true);

                    try
                    {
                        // Finds the "coeff. cp vento" colormap entry by text and selects it; if it
                        // is missing, the selection is left as it was.
                        for (i = 0; i < this.cmbColormapVD2.Items.Count; i++)
                        {
                            label = this.cmbColormapVD2.Items[i].ToString();
                            if (label == "coeff. cp vento")
                            {
                                this.cmbColormapVD2.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    catch { }
					break;

				case "save":
					this.Salva_progetto();
					break;

				case "save_auto_on":
					// Image 0 of imageList32 stands for the ON state and image 1 for OFF; the Tag
					// swap makes the item alternate between the two cases.
					e.ClickedItem.Image = this.imageList32.Images[0];
					Progetto.settings.SaveAuto = true;
					e.ClickedItem.Text = "SaveAuto ON";
					e.ClickedItem.Tag = "save_auto_off";
					e.ClickedItem.ToolTipText = "salvataggio automatico dati ATTIVO : disattiva";
					break;

				case "save_auto_off":
					e.ClickedItem.Image = this.imageList32.Images[1];
					Progetto.settings.SaveAuto = false;
					e.ClickedItem.Text = "SaveAuto OFF";
					e.ClickedItem.Tag = "save_auto_on";
					e.ClickedItem.ToolTipText = "salvataggio automatico dati NON ATTIVO : attiva";

					break;

				case "IS":		
					this.compila_PG1("input_semplificato",0, 0);
					this.genera_strutturaPF_da_input_semplificato();
					break;

				case "add_trave":
					this.func_add_new_parete_PG("trave");
					break;

				case "add_pilastro":
					this.func_add_new_parete_PG("pilastro");
					break;

				case "add_pilastrox":
					this.func_add_new_parete_PG("pilastri");
					break;
                    
                case "VisRis_1":
                    
                    // VisRis_verifica must be a valid index into VisRis_Verifiche_tipi, because
                    // this call is not wrapped in a try block.
                    visualizza_risultati_struttura_PF(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[VisRis_verifica]);
                    compila_PG1(que, 0, 0);
                    break;


                case "VisSoll":
                    // For VisSoll, PG1 is filled before the results are drawn; for VisRis_1 and
                    // VisRis_2 the order is reversed.
                    compila_PG1(que, 0, 0);
                    visualizza_sollecitazioni_struttura_LH_PF(-1,-1,"");
                    break;

                case "VisRis_2":

                    visualizza_risultati_struttura_PF(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[VisRis_verifica]);
                    compila_PG1(que, 0, 0);
                    break;
			}

			if (msg != "")
			{ 
				this.struttura_platformframe.xml_add_msg_marked(msg, "carichi", "Calcolo automatico carico vento", "verifiche", true);
			}
		}


		private void toolStripButton10_Click_1(object sender, EventArgs e)
		{
			this.func_add_new_parete_PG("");
		}

		private void toolStripButton29_Click(object sender, EventArgs e)
		{
			// Uses the clPiano whose numero equals piano_attivo, and draws its DXF plan on VD2
			// only if that file exists.
			clPiano p = this.struttura_platformframe.Piani.Find(delegate(clPiano p1) {return p1.numero==this.struttura_platformframe.piano_attivo;});
			if (p==null) return;
			if (!File.Exists(p.file_pianta_dxf)) return;
            
			this.disegna_pianta_dxf_piano(ref this.VD2, 0d, p.piantaDXF_label, p.file_pianta_dxf);
		}

		private void progettoNodiInLegnoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.nuovo_progetto("nodi");
		}

		private void classPropertyToolStripMenuItem_Click(object sender, EventArgs e)
		{
            clTrave tr = new clTrave();

            Type ttr = typeof(clTrave);
            PropertyInfo[] pr = ttr.GetProperties();
		}

		private void infoVersioniToolStripMenuItem_Click(object sender, EventArgs e)
		{

            remote_help("Manuale_PDF_generale");
			
		}

		private void loginToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.check_login("login");
		}

		private void registratiToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens a separate login form in registration mode without blocking the main window.
			frmLogin l= new frmLogin();
			l.mode = "registrazione";
			l.form_registra();
			l.Show();
		}

		private void richiediOffertaAbbonamentoToolStripMenuItem_Click(object sender, EventArgs e)
		{
            string name = "";
            this.apri_formErb("reqprev" + "|" + name);
		}

		private void test1ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
		}

		private void reportDocToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// stampa_xml_verifica_unione runs first on UnioneGlob, whose xStampa is then passed to
			// stampa_word.
			this.stampa_xml_verifica_unione(ref this.UnioneGlob);
			this.stampa_word(ref this.UnioneGlob.xStampa);
		}

		private void tsbVD2_VTOP_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Toolstrip tags here have the form "group|value", for example "ZOOM|W" or "view3d|VTOP".
		/// The group chooses the VD2 command and the value is stored in the matching field.
		/// </summary>
		private void tsleft1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
            
            if (e.ClickedItem.Tag == null) return;
            string tag = e.ClickedItem.Tag.ToString();
            
            string[] spl = tag.Split(new char[]{'|'});
            // Only the "view3d" group is compared without regard to case; the VisRender, ZOOM and
            // PAN groups must match exactly.
            if (spl[0].ToLower() == "view3d")
			{
				if (spl.Length>1)
				{
					this.Vis3D = spl[1].Trim();
					try
					{
						// "VROT" and an empty value are stored in Vis3D but not sent to View3D;
						// errors from View3D are ignored.
						if (this.Vis3D!="VROT")
							if (this.Vis3D!="")
								this.VD2.CommandAction.View3D(this.Vis3D);
					}
					catch{}


				}
			}

			if (spl[0]=="VisRender")
			{
				if (spl.Length>1)
				{
					this.VisRender = spl[1].Trim();
					this.VD2.CommandAction.View3D(this.VisRender);
				}
			}

			if (spl[0]=="ZOOM")
			{
				if (spl.Length>1)
				{
					this.VisZoom = spl[1].Trim();
					string coord="";
					// Only a "W" zoom gets "USER" for both coordinate arguments; every other zoom
					// value gets empty strings.
					if (this.VisZoom=="W") coord="USER";
					this.VD2.CommandAction.Zoom(this.VisZoom,coord,coord);
				}
			}

			if (spl[0]=="PAN") 
			{
				this.VD2.CommandAction.Pan();
			}
		}

		private void tsbVD2_showAxis_Click(object sender, EventArgs e)
		{
			this.check_axis();
		}

		private void nodiInLegnoToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.nuovo_progetto("nodi");
		}

		private void attivaLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
		}

		private void cboListBlocchi_Click(object sender, EventArgs e)
		{
			
		}

        private void toolStrip_VD1_unioni_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
        }

		private void filmatoDemo1GeneraleToolStripMenuItem_Click(object sender, EventArgs e)
		{
            this.open_video("00_demo_legno.exe");
		}

		private void open_video(string filevideo)
		{
            
            
            this.apri_formErb("filmatidemoW" + "|" + "0");				
		}

		private void apriDirectoryFilmatiToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.open_video("");
		}

		private void tsb_CDS_import_Click(object sender, EventArgs e)
		{
		}

		private void toolStripButton9_Click_1(object sender, EventArgs e)
		{
			


		}

		private void toolStripButton13_Click(object sender, EventArgs e)
		{
			
		}

		private void toolStripButton13_Click_1(object sender, EventArgs e)
		{
			// Opens the import form with the CommunicateEvent handler attached and the DirPrjCDS
			// and DirTmp folders passed to it.
			frmImportCDS i = new frmImportCDS(null);
			i.CommunicateEvent += new frmImportCDS.Communicate(this.ComminicateFrm);
			i.DirPrjCDS = DirPrjCDS;
			i.Show();
			i.dirTmp = DirTmp;
		}

		private void toolStripButton29_Click_1(object sender, EventArgs e)
		{
            // Reloads the data of every clTrave in UnioneGlob, then refills PG1 with an empty key.
            foreach (clTrave tr in this.UnioneGlob.travi)
            {
                this.cerca_dati_trave_Gen(tr, true);
            }
            
            compila_PG1("", 0, 0);
            
		}

		private void toolStripButton30_Click(object sender, EventArgs e)
		{
			// Resets Progetto.stampe_import_tipo to 0 before opening the import form with no
			// action.
			Progetto.stampe_import_tipo =0;
			this.frmImportCDS_Show("");
		}

		private void frmImportCDS_Show(string action)
		{
            string message = "";

            // Without Auth_U or Auth_XLam, and with Auth other than 3, the import form is not
            // opened. A Yes answer only starts check_login("importCDS").
            if (Auth_U + Auth_XLam == 0 && Auth!=3)
            {
                message = "La funzione di import dati da un progetto esterno è attiva solo nelle versioni Full o Light demo 48h.\n\nEffettuare il login per accedere alla funzione?";
                DialogResult result = MessageBox.Show(message, "versione demo free", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes) return;
                this.check_login("importCDS");
                return;
            }

            frmImportCDS i = new frmImportCDS(null);
            i.CommunicateEvent += new frmImportCDS.Communicate(this.ComminicateFrm);
            i.DirPrjCDS = DirPrjCDS;
            i.Show();
            i.dirTmp = DirTmp;
            // load_warning("start") runs before any action, and action is called only when a
            // non-empty string is passed.
            i.load_warning("start");

            

            if (action != "") i.action(action);
		}

		private void tsb_CDS_import_carichi_trave_Click(object sender, EventArgs e)
		{
            foreach (clTrave tr in this.UnioneGlob.travi)
            {
                // A clTrave with an empty CDS_asta3D_num shows a message, one per such clTrave,
                // but cerca_dati_trave_Gen still runs for it.
                if (tr.CDS_asta3D_num == "")
                {
                    string msg1 = "Non è stato assegnato nessun numero di riferimento come asta spaziale 3D di CDS: \n dati trave -> dati asta CDS -> asta. spaz. num";
                    MessageBox.Show(msg1);
                }
                this.cerca_dati_trave_Gen(tr, true);
            }
		}

		private void testDocToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void disegnaTraveLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
			clTrave tr = new clTrave();
		}

		private void salvaConNomeToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// For Auth 0 or 3000 a warning is shown first, but the save still goes ahead.
			if (frmMain.Auth==0 || frmMain.Auth==3000)
			{
				
				MessageBox.Show("Attenzione! I progetti salvati con la versione demo possono essere riaperti solo con una versione con licenza.","Waring demo!",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				
			}


			this.Salva_con_nome("");
		}

		private void apriProgettoToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.file_apri(this.KipExtension,"");
		}

		private void tsbVerificaUnione_Click(object sender, EventArgs e)
		{
			this.verifica_geometria_unione(this.UnioneGlob,ref this.VD2);
		}

		private void cDSImportToolStripMenuItem_Click(object sender, EventArgs e)
		{
            DirectoryInfo inf = new DirectoryInfo(Application.StartupPath);
            
            // Builds the path of a sibling folder named "app" next to the startup folder: a
            // startup path ending "\x\bin" becomes "\x\app", and the executable is looked for
            // there.
            string dirmain = inf.FullName.Replace(inf.Parent + "\\" + inf.Name, inf.Parent + "\\app");
            
            string f = dirmain + "\\CDSImport.exe";
            // If the executable is not there, nothing happens and no message is shown.
            if (!File.Exists(f)) return;
			
			System.Diagnostics.Process.Start(f);
		}

		private void richiediAttivazioneLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
		{
			licenza_richiedi_attivazione("");
		}

		private void leggiLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
		{
			licenza_leggi();
		}

		private void testSalvaVdToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.VD1.ActiveDocument.SaveAs("", VdConstFileVer.vdSAVEVER_2000);
		}

		private void testPathToolStripMenuItem_Click(object sender, EventArgs e)
		{

            // Shows the startup folder, then the file name of the active VD1 document.
            MessageBox.Show(Application.StartupPath);

            string filedwg = this.VD1.ActiveDocument.FileName; ;
			MessageBox.Show(filedwg);
		}

		private void testaSaveDwgToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Saves first in the 2004 version and falls back to DXF only if that fails. "OK2"
			// means the first save worked and "OK1" means the DXF fallback worked; FileError is
			// shown only when both fail.
			string filedwg = this.file_salva_con_nome("dwgdxf","","");
			bool result=VD1.ActiveDocument.SaveAs(filedwg, VdConstFileVer.vdSAVEVER_2004);
			if (result == false)
			{
				result=VD1.ActiveDocument.SaveAs(filedwg, VdConstFileVer.vdSAVEVER_DXF);
				if (result == false)
				{
					MessageBox.Show(filedwg+"\n"+VD1.ActiveDocument.FileError.ToString());
				}
				else
				{
					MessageBox.Show("OK1");
				}
			}
			else
			{
			  MessageBox.Show("OK2");
			}
		}

		private void toolStripButton32_Click(object sender, EventArgs e)
		{
			
		}

        
	}
}
