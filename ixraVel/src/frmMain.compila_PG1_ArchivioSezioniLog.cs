/*
 * Fills the PG1 property grid with the editable data of one log section, taken from
 * ArchivioSezioniLog or freshly created when numero is 1000. The section is found or built first.
 * Its outline is generated if empty, and it is optionally drawn in VD1. The msTV menu is then
 * refreshed, and the grid is rebuilt in four categories: general, geometry, mechanical data and
 * profile. Each grid item carries a Tag naming the field it edits, and PG1.Tag carries the section
 * number, so edit handlers can map a change back to the right section and property.
 */
using System;
using System.ComponentModel; // BackgroundWorker
using System.Windows.Forms;
using XtremePropertyGrid;
using System.Globalization; //CompareInfo, CompareOptions





using System.Xml;//per file xml
using System.Xml.Linq;//per file xml


// stampa
using System.Diagnostics.Eventing.Reader;
using System.Resources;
using System.Management;
using System.DirectoryServices;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region log_menu
        // ------------------ SEZIONI LOG -------------------
        public void compila_PG1_ArchivioSezioniLog(string id, int numero = -1, bool b_disegna = true, string vdstr="")
        {
            // Cleared here as well as below, so an early return for a section that is not found
            // leaves the grid empty.
            PG1.Categories.Clear();

            PropertyGridItem catGen;
            PropertyGridItem objGenItem;
            PropertyGridItem objChildItem;

            clSezione sQuesta = null;
            //creo una nuova sezione
            if (numero == 1000)
            {
                // A new section starts at 80 x 160 with tag "newlog"; that tag is what lets the
                // lookup further down recognise it again.
                clSezione newSezione = new clSezione();
                newSezione.tag = "newlog";
                newSezione.b = 80;
                newSezione.h = 160;
                int numMAX = 100;
                newSezione.numero = numMAX + 1;
                // Finds the lowest number from 101 to 999 not used in the archive. For example, if
                // 101 and 102 exist, the section gets 103. If every number is taken, it keeps 101.
                for (int ccc = numMAX + 1; ccc < 1000; ccc++)
                {
                    bool ok = false;
                    foreach (clSezione s in ArchivioSezioniLog)
                    {
                        if (s.numero == ccc)
                        {
                            ok = true;
                            break;
                        }
                    }
                    if (!ok)
                    {
                        newSezione.numero = ccc;
                        break;
                    }
                }
                // An empty description gets a default text built from the number, e.g. "sezione n.
                // 103".
                if (newSezione.descrizione == "")
                {
                    newSezione.descrizione = "sezione n. " + newSezione.numero.ToString();
                }
                //------------------  impongo un id univoco
                string strTemp;
                strTemp = "u" + newSezione.numero.ToString();
                // The id is "u" plus the number. If an archived section already has that id, the
                // number is bumped and the id rebuilt, for at most 1000 tries. So with u103
                // already taken, the section ends up as numero 104, id u104.
                for (int ccc = 0; ccc < 1000; ccc++)
                {
                    bool ok = false;
                    foreach (clSezione s in ArchivioSezioniLog)
                    {
                        if (strTemp == s.id)
                        {
                            ok = true;
                            break;
                        }
                    }
                    if (!ok)
                    {
                        break;
                    }
                    newSezione.numero++;
                    strTemp = "u" + newSezione.numero.ToString();
                }
                newSezione.id = strTemp;                
                //porto in globale la sezione
                SezioneGlob = new clSezione();
                SezioneGlob = newSezione;
                sQuesta = newSezione;
            }
            else
            {
                // Scans in list order and takes the first section whose number or id matches, so a
                // number match on an earlier entry wins over an id match on a later one.
                foreach (clSezione s in ArchivioSezioniLog)
                {
                    if (s.numero == numero)
                    {
                        sQuesta = s;
                        break;
                    }
                    if (s.id == id)
                    {
                        sQuesta = s;
                        break;
                    }
                }

                //se non trovo la sezione nella lista ma presente la globale, impongo che sia uguale alla globale
                if (sQuesta == null)
                {
                    // Only an unsaved new section (tag "newlog") with the requested number is
                    // accepted as the fallback.
                    if (SezioneGlob != null && SezioneGlob.tag == "newlog" && SezioneGlob.numero == numero)
                    {
                        sQuesta = SezioneGlob;
                    }
                }
            }
            // No section to show: the grid stays empty and nothing is drawn.
            if (sQuesta == null)
            {
                return;
            }
            // The outline is generated only when the section has none yet, so an imported or
            // edited profile is not overwritten.
            if (sQuesta.Pline_ext.Count == 0)
            {
                sQuesta.imposta_Pline();
            }
            if (b_disegna)
            {
                // Drawing happens before the grid is built and can be skipped by callers that only
                // need the grid refreshed.
                disegna_sezione(sQuesta, ref VD1, null, true);
            }

            // Takes id and number from the section actually found, so a call by id with numero -1,
            // or a new section, still produces the correct tags below.
            id = sQuesta.id;
            numero = sQuesta.numero;


            PG1.Verbs.Clear();
            // The menu key combines "archiviosezionelog|" and the section number.
            compila_msTV("archiviosezionelog|" + numero.ToString(), 0);

            //PROPERTYGRID
            PG1.Categories.Clear();//faccio PRIMA il clear !!
            PG1.HelpVisible = true;
            // For example "archiviosezionelog-103"; edit handlers need this number to know which
            // section the grid refers to.
            this.PG1.Tag = "archiviosezionelog-" + numero.ToString(); //inserisco anche il numero per identificare la sezione
            string strMatTemp = sQuesta.nome;
            {
                catGen = PG1.AddCategory("sezione " + strMatTemp);
                // Tag holds the field name that an edit should update, while the caption is only
                // the display text.
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "numero", sQuesta.numero);
                objGenItem.Tag = "numero";
                objGenItem.Description = "numero sezione";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "nome", sQuesta.nome);
                objGenItem.Tag = "nome";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "descrizione", sQuesta.descrizione);
                objGenItem.Tag = "descrizione";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "id", sQuesta.id);
                objGenItem.Tag = "id";
                objGenItem.Description = "identificativo univoco della sezione.\nAutomatico, dato non modificabile";
                objGenItem.ReadOnly = true;
                catGen.Expanded = true;

                //caratteristiche di base
                catGen = PG1.AddCategory("geometria");
                // Recomputes the derived section data so the area A shown below matches the
                // current b, h and outline.
                sQuesta.calcola_dati_sezione();
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "b [mm]", sQuesta.b.ToString());                  
                objGenItem.Tag = "b";
                objGenItem.Description = "base della sezione";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "h [mm]", sQuesta.h.ToString());
                objGenItem.Tag = "h";
                objGenItem.Description = "altezza della sezione";
                // Area is rounded to whole mm2 and tagged "no", which marks it as a computed value
                // with no field to write back.
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Acalc [mm2]", Math.Round(sQuesta.A).ToString());
                objGenItem.Tag = "no";
                objGenItem.Description = "Area sezione calcolata in automatico (dato non modificabile)";
                objGenItem.ReadOnly = true;
                catGen.Expanded = true;

                //caratteristiche meccaniche
                catGen = PG1.AddCategory("caratt. meccaniche log (dati sperimentali)");
                catGen.Description = "Le caratteristiche in questa sezione si riferiscono ai dati ottenuti sperimentalmente.\nSe non disponibili verrà utilizzata la formulazione analitica per il calcolo di rigidezza e resistenza della maschiatura";
                // Stiffness values are shown as strings, so whatever parses an edit has to convert
                // the text back to a number.
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "kc,sec [N/mm]", sQuesta.log_Kc_sec.ToString());
                objGenItem.Tag = "log_Kc_sec";
                objGenItem.Description = "rigidezza secante (d=9mm) risultante dalle curve F-d sperimentali, riferita al giunto teso (legno classe C24).\n Se presenti.";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "kt,sec [N/mm]", sQuesta.log_Kt_sec.ToString());
                objGenItem.Tag = "log_Kt_sec";
                objGenItem.Description = "rigidezza secante (d=9mm) risultante dalle curve F-d sperimentali, riferita al giunto compresso (legno classe C24)";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "k,sld [N/mm]", sQuesta.log_K_sld.ToString());
                objGenItem.Tag = "log_K_sld";
                objGenItem.Description = "rigidezza elastica per risposta SLD riferito al primo tratto delle curve F-d sperimentali.\n";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Acomp,espl. [mm2]", sQuesta.log_Acomp.ToString());
                objGenItem.Tag = "log_Acomp";
                objGenItem.Description = "Area superficie soggetta a compressione della maschiatura, indicata esplicitamente in caso di sagomature particolari.\n";
                // A value of 0 in these explicit areas means the area is computed automatically
                // rather than taken from this field.
                objGenItem.Description += "0 = calcolata in automatico.";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Aroll,espl. [mm2]", sQuesta.log_Aroll.ToString());
                objGenItem.Tag = "log_Aroll";
                objGenItem.Description = "Area superficie soggetta a rolling-shear della maschiatura, indicata esplicitamente in caso di sagomature particolari.\n";
                objGenItem.Description += "0 = calcolata in automatico.";
                objGenItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Atag,espl. [mm2]", sQuesta.log_Atag.ToString());
                objGenItem.Tag = "log_Atag";
                objGenItem.Description = "Area superficie soggetta a taglio ortogonale alla fibra della maschiatura, indicata esplicitamente in caso di sagomature particolari.\n";
                objGenItem.Description += "0 = calcolata in automatico.";
                catGen.Expanded = true;
                #region profilo
                //VERTICI PROFILO SEZIONE
                catGen = PG1.AddCategory("profilo");
                // The item tagged "importa_profilo_sezioneLOG" carries the in-place button below,
                // which is the entry point for the DXF import.
                objChildItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "importa profilo", "da file DXF");
                objChildItem.Tag = "importa_profilo_sezioneLOG";
                objChildItem.Description = "importa profilo da file dxf";


                {
                    // The button is created with id 353535, which the button handler can use to
                    // recognise this import action.
                    XtremePropertyGrid.IPropertyGridInplaceButton objInplaceButton = objChildItem.AddInplaceButton(353535);
                    objInplaceButton.Caption = "importa da dxf...";

                    //NUM. PUNTI
                    int npunti = 0;
                    // Only the first polyline of Pline_ext is listed; with no polylines, the count
                    // is 0 and no point items are added.
                    if (sQuesta.Pline_ext.Count > 0)
                    {
                        npunti = sQuesta.Pline_ext[0].Count;
                    }

                    // Editing this count is how the user changes the number of outline points; the
                    // description asks for at least 4.
                    objChildItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemNumber, "num. punti", npunti);
                    objChildItem.Tag = "num_punti";
                    objChildItem.Description = "numero di punti che definiscono il contorno della sezione\n (minimo 4)";

                    // Each point becomes a parent item captioned from 1, with X and Y children.
                    // Its tags pto_i, ptoX_i and ptoY_i use the zero-based index, so the third
                    // point has caption 3 and tags pto_2, ptoX_2 and ptoY_2.
                    for (int i = 0; i < npunti; i++)
                    {
                        objChildItem = catGen.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "punto ", (i + 1).ToString());
                        objChildItem.Tag = "pto_" + i.ToString();
                        objChildItem.Description = "punto del profilo";
                        double dbltemp = 0;
                        // A point array with fewer than two values shows the missing coordinate as
                        // 0 instead of throwing an index error.
                        if (sQuesta.Pline_ext[0][i].Length > 0)
                        {
                            dbltemp = sQuesta.Pline_ext[0][i][0];
                        }
                        objGenItem = objChildItem.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "X [mm] ", dbltemp.ToString());
                        objGenItem.Tag = "ptoX_" + i.ToString();
                        objGenItem.Description = "coordinata X del punto\nNota: i punti vanno definiti in modo da avere il baricentro della sezione (al netto dei denti) coincidente con l'origine (0,0)";
                        dbltemp = 0;
                        if (sQuesta.Pline_ext[0][i].Length > 1)
                        {
                            dbltemp = sQuesta.Pline_ext[0][i][1];
                        }
                        objGenItem = objChildItem.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Y [mm] ", dbltemp.ToString());
                        objGenItem.Tag = "ptoY_" + i.ToString();
                        objGenItem.Description = "coordinata Y del punto\nNota: i punti vanno definiti in modo da avere il baricentro della sezione (al netto dei denti) coincidente con l'origine (0,0)";
                    }
                    // The profile category starts collapsed because it can hold many point items,
                    // unlike the other categories, which start expanded.
                    catGen.Expanded = false;
                }
                #endregion
                
            }   
        }//fine compila_ArchivioSezioniLog

        #endregion
    }//chiude la classe    
}
