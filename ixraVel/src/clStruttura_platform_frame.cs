/*
 * Part of a structure class that sets the starting status of each structural check, writes the FEM
 * input file, folds the check results into one minimum safety factor and keeps the slab list
 * consistent. inizializza_status_verifica seeds the status fields with -1, 1 or 999 according to
 * tipo. status_verif_csic_min later takes the minimum of only the non-negative values, so a field
 * left at -1 never counts. fileFem_writeData takes its default path from fileFem_input, numbers
 * the material and section objects it shares among beams, and writes the MATERIALS, SECTIONS and
 * NODES blocks. solai_verifica writes each slab beam's SLU and SLE coefficients, and
 * status_verif_csic_min reads them back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace ixraVel
{
    [Serializable()]
    public partial class clStruttura_platform_frame
    {
        // proprieta'
        public bool bcalcolata;
        public double status_liv_dutt;

        public XmlNode xRoot;
        public XmlNode xMessaggi;
        public XmlNode xVerifiche;
        public XmlNode xDatiInput;
        public XmlNode xCondizioni_Calcolo;
        public XmlNode xCombinazioni_Calcolo;
        public XmlNode xInputSemplificato;
        public XmlNode xStampa;
        public XmlNode xData;

        // =============================================================================
        // procedura per inizializzare mamritomani i valori di stautus verifica;
        // =============================================================================
        public void inizializza_status_verifica()
        {
            // -1 marks a check as not computed. status_verif_csic_min skips every negative status,
            // so a check left at -1 never lowers the minimum. The tipo blocks below set to 1 the
            // checks that apply to each kind of structure. For example, with tipo 2, which neither
            // block handles, status_ver_scorrim stays -1 and is ignored.
            status_ver_generale = 1;
            status_ver_taglio = 1;
            status_ver_ribalt = -1;
            status_ver_ribalt_glob = -1;
            status_ver_pf = 1;
            status_ver_SLD = 1;
            status_ver_N = 1;
            status_ver_sis_ort = 1;
            status_ver_fless = 1;
            // Two-element array: the tipo blocks change only the first element, and the second
            // stays 0.
            status_ver_ingobbam = new double[2] { -1, 0 };
            status_ver_dist_chiodature = -1;
            status_ver_distHD = -1;
            status_ver_distTD = -1;
            status_ver_dist_conn_gen = 1;
            status_ver_scorrim = -1;
            status_ver_scorrim_fond = -1;
            status_ver_cl_serv = -1;
            status_ver_dutt = -1;
            status_ver_scorrim_dormfond = -1;
            status_ver_cordoli_solai = -1;
            status_ver_conn_trave_montante = -1;
            status_verifica_connessioni_pannelli_xlam = -1;
            status_verifica_connessioni_solai = -1;
            status_ver_cordoli_solai = -1;
            status_verifica_architravi = -1;
            status_verifica_connessioni_montanti = -1;
            status_verifica_connessioni_cordolosolaio_travetelaio = -1;
            // 999 is neutral in a minimum: Math.Min with it returns the other operand whenever
            // that operand is below 999.
            csic_sisma_paral = 999;
            csic_sisma_orto = 999;
            status_ver_solai = -1;
            // For tipo 0, marked platform frame in status_verif_csic_min, the spacing, service
            // class, buckling, sliding, overturning and ductility statuses start at 1. Foundation
            // sliding stays -1.
            if (tipo == 0)
            {
                status_ver_dist_chiodature = 1;
                status_ver_distHD = 1;
                status_ver_distTD = 1;
                status_ver_cl_serv = 1;
                status_ver_ingobbam = new double[2] { 1, 0 };
                status_ver_scorrim = 1;
                status_ver_ribalt = 1;
                status_ver_dutt = 1;
                status_ver_scorrim_fond = -1;
            }
            // For tipo 1 overturning starts at 999 rather than 1, so it cannot become the minimum
            // until a check writes a lower value. Global overturning and foundation sliding start
            // at 1 here.
            if (tipo == 1)
            {
                status_ver_scorrim = 1;
                status_ver_ribalt = 999;
                status_ver_dutt = 1;
                status_ver_scorrim_fond = 1;
                status_ver_scorrim_dormfond = -1;
                status_ver_ribalt_glob = 1;
            }
        } // fine procedura inizializza_status verifica

        // =============================================================================
        // genera il nome del file dati fem di input;
        // =============================================================================
        public string fileFem_input(string dir, bool delete)
        {
            // Directory fallback: a given dir that does not exist is dropped and an empty dir
            // becomes frmMain.DirTmp. If that folder is missing too, the temp folder under the
            // application startup path is used and created on demand. For example, dir "" with
            // DirTmp missing gives StartupPath\temp.
            if (dir != "" && !Directory.Exists(dir)) { dir = ""; }
            if (dir == "") { dir = frmMain.DirTmp; }
            if (!Directory.Exists(dir)) {
                dir = Path.Combine(Application.StartupPath, "temp");
            }
            if (!Directory.Exists(dir))
            {
                // A 0 return from Directory_create counts as failure, and the empty string tells
                // callers such as fileFem_writeData that no path is available.
                if (clFunctionsGen.Directory_create(dir) == 0)
                {
                    return "";
                }
            }
            // The name depends only on numero, so each structure number maps to one input file per
            // folder; numero 3 gives "struttura-3_input.dax". With delete set, any earlier file of
            // that name is removed before the path is returned.
            string filename = "struttura-" + numero.ToString() + "_input.dax";
            filename = Path.Combine(dir, filename);
            if (delete) { clFunctionsGen.File_delete(filename); }
            return filename;
        } // fine funzione

        // =============================================================================
        // genera il nome del file dati fem di output;
        // =============================================================================
        public string fileFem_output(string dir, bool delete)
        {
            // Same directory fallback as fileFem_input with the suffix "_output.dax", so with the
            // same dir argument both files of one structure land in the same folder.
            if (dir != "" && !Directory.Exists(dir)) { dir = ""; }
            if (dir == "") { dir = frmMain.DirTmp; }
            if (!Directory.Exists(dir))
            {
                dir = Path.Combine(Application.StartupPath, "temp");
            }            
            if (!Directory.Exists(dir))
            {
                if (clFunctionsGen.Directory_create(dir) == 0)
                {
                    return "";
                }
            }
            string filename = "struttura-" + numero.ToString() + "_output.dax";
            filename = Path.Combine(dir, filename);
            if (delete) { clFunctionsGen.File_delete(filename); }
            return filename;
        } // fine funzione

        // =============================================================================
        // genera il file dati fem di input;
        // =============================================================================
        public int fileFem_writeData(string filename)
        {
            // An empty filename falls back to the default input path with delete set, so an old
            // file for the same structure is removed first. If even that path is empty, the user
            // is told and 0 is returned.
            if (filename == "") { filename = fileFem_input("", true); }
            if (filename == "")
            {
                MessageBox.Show("Impossibile scrivere il file dati FEM della struttura.\n\n" + clFunctionsGen.string_get_message_assistenza(1), "calcolo FEM telai", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            // result stays 0 unless every block down to the node list is written; an exception
            // inside the try is caught, shown, and leaves the return value at 0. The StreamWriter
            // is created before the try, so an error opening the file reaches the caller instead.
            int result = 0;
            string line = "";
            bool flag_trovato = false;
            // ========================================================================
            // raccolta elementi fem;
            // ========================================================================
            List<clBeam> beams = new List<clBeam>();
            // nodi_fem is the same list object as Nodi3D, so the constraint defaults set in the
            // node block change the structure's own nodes.
            List<clNodo3D> nodi_fem = Nodi3D;
            using (StreamWriter sw = new StreamWriter(filename))
            {
                try
                {
                    // -------------------------------------------------------------------            
                    // intestazione
                    // -------------------------------------------------------------------
                    line = "Progetto:STRUTTURA " + tipo.ToString();
                    // The header declares the units for the rest of the file: lengths in mm,
                    // forces in kN, moments in kNm.
                    sw.WriteLine(line);
                    sw.WriteLine("UMm:mm");
                    sw.WriteLine("UMF:kN");
                    sw.WriteLine("UMM:kNm");
                    // -------------------------------------------------------------------            
                    // scrittura sezioni;
                    // -------------------------------------------------------------------
                    List<clSezione> sezioni = new List<clSezione>();
                    List<clMaterialeLegno> materiali_legno = new List<clMaterialeLegno>();
                    List<clMaterialeAcciaio> materiali_acciaio = new List<clMaterialeAcciaio>();
                    // Each beam gets a material number (num_mat) and a section number (num_sez); a
                    // repeated material or section is written once and shared by number.
                    foreach(clBeam currBeam in beams)
                    {
                        if (currBeam != null)
                        {
                            // cerco il materiale;
                            flag_trovato = false;
                            // A beam takes the wood branch when tipo_materiale is 0 or when it has
                            // no steel data. A beam with another tipo_materiale and steel data
                            // enters neither branch and keeps its earlier num_mat. Wood materials
                            // count as the same when their classe matches.
                            if (currBeam.trave.tipo_materiale == 0 || currBeam.trave.asta_acciaio_data == null)
                            {
                                foreach (clMaterialeLegno material in materiali_legno)
                                {
                                    if (material.classe == currBeam.trave.legno.classe)
                                    {
                                        flag_trovato = true;
                                        // A match reuses the existing number, and break stops at
                                        // the first match, so each classe appears at most once in
                                        // materiali_legno.
                                        currBeam.num_mat = material.numero;
                                        break;
                                    }
                                }
                                if (flag_trovato == false)
                                {
                                    // The list position becomes the number, starting at 1, and it
                                    // is stored on the beam's own wood object, which is the object
                                    // written out later. For example, the third distinct classe
                                    // gets numero 3.
                                    materiali_legno.Add(currBeam.trave.legno);
                                    currBeam.num_mat = materiali_legno.Count;
                                    currBeam.trave.legno.numero = currBeam.num_mat;
                                }
                            }
                            flag_trovato = false;
                            // Steel materials count as the same only when classe, fy and fuk all
                            // match.
                            if (currBeam.trave.tipo_materiale == 1 && currBeam.trave.asta_acciaio_data != null)
                            {
                                foreach (clMaterialeAcciaio material in materiali_acciaio)
                                {
                                    if (material.classe == currBeam.trave.asta_acciaio_data.acciaio.classe && material.fy == currBeam.trave.asta_acciaio_data.acciaio.fy && material.fuk == currBeam.trave.asta_acciaio_data.acciaio.fuk)
                                    {
                                        flag_trovato = true;
                                        currBeam.num_mat = material.numero;
                                        break;
                                    }
                                }
                                if (flag_trovato == false)
                                {
                                    materiali_acciaio.Add(currBeam.trave.asta_acciaio_data.acciaio);
                                    // Steel materials are numbered 1..m here and moved past the
                                    // final wood count after the loop, so the two never share a
                                    // number.
                                    currBeam.num_mat = materiali_acciaio.Count;
                                    currBeam.trave.asta_acciaio_data.acciaio.numero = currBeam.num_mat;
                                }
                            }
                            // cerco la sezione;
                            flag_trovato = false;
                            foreach (clSezione section in sezioni)
                            {
                                // Wood sections are reused by matching b and h; a steel beam reuses
                                // an entry only when it holds the same profile object.
                                if (((currBeam.trave.tipo_materiale == 0) && currBeam.trave.b == section.b && currBeam.trave.h == section.h) || (currBeam.trave.tipo_materiale == 1 && currBeam.trave.asta_acciaio_data != null && object.ReferenceEquals(section, currBeam.trave.asta_acciaio_data.sezione)))
                                {
                                    flag_trovato = true;
                                    currBeam.num_sez = section.numero;
                                    break;
                                }
                            }
                            // A new entry takes its position in sezioni as its number, so numbers
                            // run 1, 2, 3 in order of first use.
                            if (flag_trovato == false)
                            {
                                // The default entry is a rectangle tagged "R" built from the
                                // beam's b and h.
                                clSezione new_section = new clSezione();
                                new_section.b = currBeam.trave.b;
                                new_section.h = currBeam.trave.h;
                                new_section.tag = "R";
                                if (currBeam.trave.tipo_materiale == 1 && currBeam.trave.asta_acciaio_data != null)
                                {
                                    // The steel section object from the beam data replaces the new
                                    // rectangle, so its numero and tag are written onto that
                                    // shared object. A later beam with the same profile object
                                    // reuses this entry.
                                    new_section = currBeam.trave.asta_acciaio_data.sezione;
                                    new_section.tag = "S";
                                }
                                sezioni.Add(new_section);
                                // numero is set after Add so that it equals the new count.
                                new_section.numero = sezioni.Count;
                                currBeam.num_sez = new_section.numero;
                            }
                        }
                    } // fine ciclo
                    // For example, with 2 wood materials and steel numbered 1 and 2, the steel
                    // beams' num_mat become 3 and 4. The beam test matches the steel branch above,
                    // so only beams numbered from materiali_acciaio are shifted.
                    foreach (clBeam currBeam in beams)
                    {
                        if (currBeam != null && currBeam.trave.tipo_materiale == 1 && currBeam.trave.asta_acciaio_data != null) { currBeam.num_mat += materiali_legno.Count; }
                    }
                    // The material objects are shifted as well, so the mat: numbers written below
                    // match the beams' num_mat. Each shift runs once, before the MATERIALS block.
                    foreach (clMaterialeAcciaio material in materiali_acciaio) { material.numero += materiali_legno.Count; }
                    sw.WriteLine("MATERIALS:[");
                    sw.WriteLine("UM=N/mm2");
                    // legno;
                    foreach (clMaterialeLegno material in materiali_legno)
                    {
                        line = "mat:" + material.numero.ToString() + ";";
                        line = line + "E=" + material.E0m.ToString() + ";";
                        line = line + "G=" + material.Gm.ToString() + ";";
                        line = line + "Poisson=0;";
                        line = line + "classe=" + material.classe + ";";
                        line = line + "name:" + material.classe + ";";
                        line = line + "rok=" + material.rok.ToString() + ";";
                        line = line + "rom=" + material.rom.ToString() + ";";
                        line = line + "E0m=" + material.E0m.ToString() + ";";
                        line = line + "G0m=" + material.Gm.ToString() + ";";
                        line = line + "description=" + material.descrizione + ";";
                        line = line + "group=legno;";
                        line = line + "type=legno;";
                        line = line + "label=;tag=;";
                        sw.WriteLine(line);
                    }
                    // acciaio;
                    foreach (clMaterialeAcciaio material in materiali_acciaio)
                    {
                        line = "mat:" + material.numero.ToString() + ";";
                        line = line + "E=" + material.E.ToString() + ";";
                        line = line + "G=" + material.G.ToString() + ";";
                        line = line + "Poisson=" + material.Poisson.ToString() + ";";
                        line = line + "classe=" + material.classe + ";";
                        line = line + "name:acciaio " + material.classe + ";";
                        line = line + "rok=" + material.rok.ToString() + ";";
                        line = line + "rom=" + material.rok.ToString() + ";";
                        line = line + "E0m=" + material.E.ToString() + ";";
                        line = line + "G0m=" + material.G.ToString() + ";";
                        line = line + "description=" + material.descrizione + ";";
                        line = line + "group=acciaio;";
                        line = line + "type=acciaio;";
                        line = line + "label=;tag=;";
                        sw.WriteLine(line);
                    }
                    sw.WriteLine("]");
                    // sezioni;
                    sw.WriteLine("SECTIONS:[");
                    sw.WriteLine("UM=mm");
                    // calcola_dati_sezione fills the section properties before A, J and W are
                    // read, and each value is rounded to 2 decimals. The section's Jx, Jy, Wx and
                    // Wy are written as Jy, Jz, Wy and Wz, so the section's x axis maps to the
                    // file's y axis.
                    foreach (clSezione section in sezioni)
                    {
                        section.calcola_dati_sezione();
                        line = "section:" + section.numero.ToString() + ";";
                        line = line + "shape=" + section.tag + ";";
                        line = line + "b=" + section.b.ToString() + ";";
                        line = line + "h=" + section.h.ToString() + ";";
                        section.calcola_dati_sezione();
                        line = line + "A=" + Math.Round(section.A, 2).ToString() + ";";
                        line = line + "Jy=" + Math.Round(section.Jx, 2).ToString() + ";";
                        line = line + "Jz=" + Math.Round(section.Jy, 2).ToString() + ";";
                        line = line + "Wy=" + Math.Round(section.Wx, 2).ToString() + ";";
                        line = line + "Wz=" + Math.Round(section.Wy, 2).ToString() + ";";
                        line = line + "Wy_pl=" + Math.Round(section.Wx_pl, 2).ToString() + ";";
                        line = line + "Wz_pl=" + Math.Round(section.Wy_pl, 2).ToString() + ";";
                        sw.WriteLine(line);
                    }
                    sw.WriteLine("]");
                    sezioni = null; materiali_legno = null; materiali_acciaio = null;

                    // -------------------------------------------------------------------                        
                    // scrittura dei nodi;
                    // -------------------------------------------------------------------
                    sw.WriteLine("NODES:[");
                    sw.WriteLine("UM=mm");
                    // A node with an empty constraint description gets one built from "L" before
                    // it is written, and the node object keeps that change.
                    foreach (clNodo3D nodo in nodi_fem)
                    {
                        if (nodo.constraints_descr == "") { nodo.constraints_from_descr("L"); }
                        line = "node:" + nodo.numero.ToString() + ";";
                        line = line + "X=" + nodo.x.ToString() + ";";
                        line = line + "Y=" + nodo.y.ToString() + ";";
                        line = line + "Z=" + nodo.z.ToString() + ";";
                        line = line + "constrain=" + nodo.constraints_descr.ToString() + ";";
                        line = line + "tag=;";
                        line = line + "label=" + nodo.label.ToString() + ";";
                        sw.WriteLine(line);
                    }
                    sw.WriteLine("]");
                    result = 1;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile scrivere il file dati FEM della struttura:\n\n" + ex.Message + "\n\n" + clFunctionsGen.string_get_message_assistenza(1), "calcolo FEM telai", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return result;
        } // fine funzione

        // =============================================================================
        // status_Teta: -1=non calcolato/ 0=non soddisfatto/ 1=effetti trascurabili/ 2= SLD
        // =============================================================================
        public int Teta_status()
        {
            // Return codes: below 0 gives -1, below 0.10 gives 1, up to 0.20 gives 2, up to 0.30
            // gives 3, and anything above gives 0. The first bound is exclusive and the others
            // inclusive, so Teta_max 0.10 returns 2 and 0.30 returns 3.
            if (Teta_max < 0) { return -1; }
            if (Teta_max < 0.10) { return 1; }
            if (Teta_max <= 0.20) { return 2; }
            if (Teta_max <= 0.30) { return 3; }
            return 0;
        }

        // =============================================================================
        // restituisce la stringa corrispondente al valore di Teta_max
        // =============================================================================
        public string Teta_string_result()
        {
            // Uses the same thresholds as Teta_status, so the text and the code for one Teta_max
            // correspond: 0.25 gives code 3 and the text for 0.2<Teta<=0.3.
            if (Teta_max < 0) { return "non calcolato"; }
            if (Teta_max < 0.10) { return "effetti trascurabili (<0.1)"; }
            if (Teta_max <= 0.20) { return "incremento azione sismica (0.1<=Teta<=0.2)"; }
            if (Teta_max <= 0.30) { return "richiesta analisi non lineare (0.2<Teta<=0.3)"; }
            return "non verificata (Teta > 0.3)";
        }

        // =============================================================================
        // ritorna l'altezza totale della fondazione
        // =============================================================================
        public double fondazione_h_tot()
        {
            // Total depth is the sum of the foundation height, the curb height and the tooth
            // height.
            return fondazione_ca.h + fondazione_ca_cordolo_h + fondazione_ca_cordolo_hdente;
        }

        // =============================================================================
        // ritorna la lista delle coordinate dei vertici della fondazione
        // =============================================================================
        public List<double []> fondazione_list_vertex(double cordoloca_b, double cordoloca_h, double cordoloca_hdente, double trave0_b, int ipositivo, double bforo, double hforo)
        {
            // Builds the left half of the outline from the top down, with negative x, and then
            // mirrors it. y0 tracks the current depth below the top at 0. Parameters are passed by
            // value, so the changes to cordoloca_b stay local.
            List<double []> lv = new List<double[]>();
            double[] v;
            // cemento armato ausiliario (calcolo ingombri)
            double y0 = 0;
            // A curb with height but no width takes the width of the beam above, and the curb is
            // never wider than the foundation.
            if (cordoloca_h > 0 && cordoloca_b == 0) { cordoloca_b = trave0_b; }
            if (cordoloca_b > fondazione_ca.b) { cordoloca_b = fondazione_ca.b; }
            int itop;
            int ibottom;
            // Hole points are added only when bforo*hforo is positive, meaning both are non-zero
            // with the same sign. They run from depth -hforo up to 0.
            if (bforo * hforo > 0)
            {
                v = new double[2] { -bforo / 2, -hforo };
                lv.Add(v);
                v = new double[2] { -bforo / 2, -0 };
                lv.Add(v);
            }
            // The tooth is drawn at the beam half-width and moves y0 down by its height, so the
            // curb starts below it.
            if (trave0_b > 0 && cordoloca_hdente > 0)
            {
                v = new double[2] { -trave0_b / 2, y0 };
                lv.Add(v);
                v = new double[2] { -trave0_b / 2, -cordoloca_hdente };
                lv.Add(v);
                y0 -= cordoloca_hdente;
            }
            if (cordoloca_h > 0)
            {
                v = new double[2] { -cordoloca_b / 2, y0 };
                lv.Add(v);
                y0 -= cordoloca_h;
                v = new double[2] { -cordoloca_b / 2, y0 };
                lv.Add(v);
            }
            // The foundation is always added, so the left half has at least two points even when
            // every optional part is zero.
            v = new double[2] { -fondazione_ca.b / 2, y0 };
            lv.Add(v);
            y0 -= fondazione_ca.h;
            v = new double[2] { -fondazione_ca.b / 2, y0 };
            lv.Add(v);
            // itop counts the left points, and the loop walks them backwards, adding each with x
            // negated, so the outline runs down the left side and back up the right. For example,
            // trave0_b 100, tooth 30, curb width 0 and height 200, and a 600 by 300 foundation
            // give left points (-50,0), (-50,-30), (-50,-30), (-50,-230), (-300,-230),
            // (-300,-530), then (300,-530) up to (50,0).
            itop = lv.Count;
            for (ibottom = itop - 1; ibottom >= 0; ibottom--)
            {
                lv.Add(new double[2] { -lv[ibottom][0], lv[ibottom][1] } );
            }

            // y0 now holds minus the total depth, so adding -y0 moves the bottom to 0; in the
            // example above every y rises by 530. Each point is its own array, so none is shifted
            // twice.
            if (ipositivo == 1)
            {
                foreach (double[] p in lv)
                {
                    p[1] += (-y0);
                }
            }
            return lv;
        }

        // =============================================================================
        // ritorna 2 se non è soggetto alle verifiche, 1 se positivo, 0 se negativo, altrimenti -1;
        // =============================================================================
        public int conformita_EAD_130022(ref clProgetto progetto)
        {
            // The tests run in order and the first that applies decides: the option off gives 2,
            // and EAD_beff_rid above 0.75 gives 0.
            if (progetto.ParametriCalcolo.opt_BH_EAD == 0)
            {
                return 2;
            }
            if (progetto.ParametriCalcolo.EAD_beff_rid > 0.75)
            {
                return 0;
            }
            // Any wall with num_archivio_std of at least 1 whose loghouse beam width b is below 68
            // makes the result 0; 1 is returned only when no wall does. Walls with
            // num_archivio_std below 1 are not tested.
            foreach(clParete_PlatformFrame p in Pareti)
            {
                if(p!=null && p.num_archivio_std>=1 && p.loghouse.trave.b < 68)
                {
                    return 0;
                }
            }
            return 1;
        }

        // =============================================================================
        // ritorna il fattore di sicurezza SLU sisma verticale minimo; 
        // se la verifica non è stata effettuata o non interessa l'edificio (es struttura platform frame),
        // restituisce + einfinito (999);
        // =============================================================================
        public double status_verif_csic_min()
        {
            // Starts from 999 and folds in only non-negative statuses with Math.Min, so values
            // left at -1 by inizializza_status_verifica are skipped. For example, taglio 1.4, SLD
            // 0.8 and every other status -1 give 0.8. If every folded value is negative or above
            // 999, 999 is returned.
            double status_min = 999;
            int i_count = 0;
            // Reset before the wall scan, so the value reflects only the walls present now.
            status_verifica_architravi = -1;

            // architravi e sbalzi;
            foreach (clParete_PlatformFrame wall in Pareti)
            {
                // For each wall with num_archivio_std above 0, the value at [0,0] of the first
                // entry in ListVer_architravi_sbalzi is used. The first non-negative value seeds
                // status_verifica_architravi, and later ones can only lower it.
                if (wall != null && wall.num_archivio_std > 0)
                {
                    if (wall.ListVer_architravi_sbalzi.Count >= 1)
                    {
                        if (wall.ListVer_architravi_sbalzi[0][0, 0] >= 0)
                        {
                            if (status_verifica_architravi == -1) { status_verifica_architravi = wall.ListVer_architravi_sbalzi[0][0, 0]; }
                            if (wall.ListVer_architravi_sbalzi[0][0, 0] >= 0) { status_verifica_architravi = Math.Min(status_verifica_architravi, wall.ListVer_architravi_sbalzi[0][0, 0]); }
                        }
                    }
                }
            }

            // Both tipo blocks fold the same shared checks, but tipo 0 adds
            // status_verifica_connessioni_montanti and tipo 1 adds status_ver_ribalt_glob. Any
            // other tipo skips both blocks, so only the lintel, curb, slab connection and panel
            // connection values below can lower status_min.
            if (tipo == 0) // platform frame
            {
                if (status_ver_taglio >= 0) { status_min = Math.Min(status_min, status_ver_taglio); }
                if (status_ver_SLD >= 0) { status_min = Math.Min(status_min, status_ver_SLD); }
                if (status_ver_fless >= 0) { status_min = Math.Min(status_min, status_ver_fless); }
                if (status_ver_sis_ort >= 0) { status_min = Math.Min(status_min, status_ver_sis_ort); }
                if (status_ver_pf >= 0) { status_min = Math.Min(status_min, status_ver_pf); }
                if (status_ver_scorrim >= 0) { status_min = Math.Min(status_min, status_ver_scorrim); }
                if (status_ver_ribalt >= 0) { status_min = Math.Min(status_min, status_ver_ribalt); }
                if (status_ver_scorrim_dormfond >= 0) { status_min = Math.Min(status_min, status_ver_scorrim_dormfond); }
                if (status_ver_scorrim_fond >= 0) { status_min = Math.Min(status_min, status_ver_scorrim_fond); }
                if (status_verifica_connessioni_montanti >= 0) { status_min = Math.Min(status_min, status_verifica_connessioni_montanti); }
                if (status_verifica_connessioni_cordolosolaio_travetelaio >= 0) { status_min = Math.Min(status_min, status_verifica_connessioni_cordolosolaio_travetelaio); }

            }
            if (tipo == 1) // muratura
            {
                if (status_ver_taglio >= 0) { status_min = Math.Min(status_min, status_ver_taglio); }
                if (status_ver_SLD >= 0) { status_min = Math.Min(status_min, status_ver_SLD); }
                if (status_ver_fless >= 0) { status_min = Math.Min(status_min, status_ver_fless); }
                if (status_ver_sis_ort >= 0) { status_min = Math.Min(status_min, status_ver_sis_ort); }
                if (status_ver_pf >= 0) { status_min = Math.Min(status_min, status_ver_pf); }
                if (status_ver_scorrim >= 0) { status_min = Math.Min(status_min, status_ver_scorrim); }
                if (status_ver_ribalt >= 0) { status_min = Math.Min(status_min, status_ver_ribalt); }
                if (status_ver_ribalt_glob >= 0) { status_min = Math.Min(status_min, status_ver_ribalt_glob); }
                if (status_ver_scorrim_dormfond >= 0) { status_min = Math.Min(status_min, status_ver_scorrim_dormfond); }
                if (status_ver_scorrim_fond >= 0) { status_min = Math.Min(status_min, status_ver_scorrim_fond); }
                if (status_verifica_connessioni_cordolosolaio_travetelaio >= 0) { status_min = Math.Min(status_min, status_verifica_connessioni_cordolosolaio_travetelaio); }
            }
            if (status_verifica_architravi >= 0)
            {
                status_min = Math.Min(status_min, status_verifica_architravi);
            }

            // These fields are overwritten on every call: csic_sisma_orto copies
            // status_ver_sis_ort, while csic_sisma_paral and status_ver_cordoli_solai restart at
            // 999.
            csic_sisma_orto = status_ver_sis_ort;
            csic_sisma_paral = 999;
            status_ver_cordoli_solai = 999;
            // Unlike the lintel scan, this one includes walls with num_archivio_std 0. If no wall
            // contributes, status_ver_cordoli_solai stays 999 and leaves status_min unchanged.
            foreach (clParete_PlatformFrame wall in Pareti)
            {
                if (wall != null)
                {
                    if (wall.num_archivio_std >= 0)
                    {
                        // This keeps the running minimum of the walls' curb values.
                        if (wall.status_verifica_cordolo_solaio[0] >= 0) { status_ver_cordoli_solai = Math.Min(status_ver_cordoli_solai, wall.status_verifica_cordolo_solaio[0]); }
                        csic_sisma_paral = Math.Min(wall.coeff_sic_min_sisma_parall, csic_sisma_paral);
                    }
                }
            }
            if (status_ver_cordoli_solai >= 0)
            {
                status_min = Math.Min(status_min, status_ver_cordoli_solai);
            }

            // elementi solaio;
            List<clSolaioLegno> SolaiLegno_usati = List_solai_usati(1);
            // An empty list leaves status_ver_solai at whatever value it held before the call.
            if (SolaiLegno_usati.Count > 0)
            {
                i_count = 0;
                foreach (clSolaioLegno s in SolaiLegno_usati)
                {
                    if (s.trave.opt_ver_print>0 && s.trave.opt_ver_print < 100) { i_count++; }
                }
                // Each pass of the loop keeps the running minimum of min(SLU, SLE) over the
                // slabs, starting from the first slab's SLU. If no slab has
                // opt_ver_print in 1..99, the value is -1. status_ver_solai is not added into
                // status_min.
                status_ver_solai = SolaiLegno_usati[0].trave.coeff_sicurezza_SLU[0];
                foreach (clSolaioLegno s in SolaiLegno_usati)
                {
                    status_ver_solai = Math.Min(status_ver_solai, Math.Min(s.trave.coeff_sicurezza_SLU[0], s.trave.coeff_sicurezza_SLE));
                }
                if (i_count == 0)
                {
                    status_ver_solai = -1;
                }
            }
            // The slab connection and panel connection statuses are not computed here; only their
            // stored non-negative values are folded in.
            if (status_verifica_connessioni_solai >= 0)
            {
                status_min = Math.Min(status_min, status_verifica_connessioni_solai);
            }
            if(status_verifica_connessioni_pannelli_xlam >= 0)
            {
                status_min = Math.Min(status_min, status_verifica_connessioni_pannelli_xlam);
            }

            return status_min;
        } // fine procedura

        // =============================================================================
        // ritorna la lista dei solai effettivamente utilizzato;
        // =============================================================================
        public List<clSolaioLegno> ListSolai_usati()
        {
            // li collects each distinct slab number of 1 or more named by any load on any wall,
            // and sorting it returns the slabs in ascending number. For example, loads naming
            // slabs 3, 1 and 3 give li {1, 3}.
            List<clSolaioLegno> solai_usati = new List<clSolaioLegno>();
            List<int> li = new List<int>();
            foreach (clParete_PlatformFrame wall in Pareti)
            {
                foreach (clSovraccarico c in wall.carichi)
                {
                    if (c.solaio_numero >= 1)
                    {
                        if (!li.Contains(c.solaio_numero))
                        {
                            li.Add(c.solaio_numero);
                        }
                    }
                }
            }
            li.Sort();
            foreach (int i in li)
            {
                // Each SolaiLegno entry with a matching numero is added, so the result holds only
                // slabs that some wall load refers to. A number with no matching slab adds
                // nothing.
                foreach (clSolaioLegno s in SolaiLegno)
                {
                    if (s.numero == i)
                    {
                        solai_usati.Add(s);
                    }
                }
            }
            return solai_usati;
        }

        // =============================================================================
        // controllo congruenza carichi stratti solai/solaio
        // =============================================================================
        public void solai_controllo_congruenza_carichi(ref List<clSolaioLegno> ListSolai)
        {
            // Runs each slab's own layer-load consistency check in list order; the list itself is
            // not replaced.
            foreach(clSolaioLegno s in ListSolai)
            {
                s.controllo_congruenza_carichi_strati();
            }
        }

        // =============================================================================
        // controlla se il numero di condizioni di carico è congruente con il numero delle combinaizoni;
        // ritorna 0 se non congruente, 1 se congruente;
        // =============================================================================
        public int verifica_congruenza_condizioni_combinazioni(ref clParCalcolo ParCalcolo)
        {
            // Missing combinations or conditions are first generated with defaults. If either is
            // still null, 0 is returned before any check.
            if (Combinazioni_Carico == null) { genera_combinazioni_calcolo_default(ref ParCalcolo); }
            if (Condizioni_Carico == null) { genera_condizioni_calcolo_default(ref ParCalcolo); }
            if (Condizioni_Carico == null) { return 0; }
            if (Combinazioni_Carico == null) { return 0; }
            int itot = Condizioni_Carico.Count;
            int i;
            int idurata;
            int j;
            double q_current;
            string messaggio = "";
            // Two passes. In the first, a combination whose coefficient count differs from the
            // number of conditions triggers a Yes/No/Cancel prompt: Yes regenerates both lists and
            // breaks to the second pass, and any other answer returns 0. The second pass returns 0
            // on any mismatch, so after regeneration every combination must have one coefficient
            // per condition.
            for (i = 0; i < 2; i++)
            {
                foreach (clCombinazioneCarico c in Combinazioni_Carico)
                {
                    if(c.coeff_comb.Length != itot)
                    {
                        if (i == 1) { return 0; }
                        messaggio = "Numero condizioni non congruente con le combinazioni di calcolo.\n\n";
                        messaggio += "Vuoi rigenerare in automatico le condizioni di carico e le combinazioni di calcolo?";
                        DialogResult res = MessageBox.Show(messaggio, "congruenza condizioni/combinazioni", MessageBoxButtons.YesNoCancel);
                        if (res != DialogResult.Yes) { return 0; }
                        genera_condizioni_calcolo_default(ref ParCalcolo);
                        genera_combinazioni_calcolo_default(ref ParCalcolo);
                        break;
                    }
                    // idurata becomes the highest durata among the conditions with a non-zero
                    // coefficient. tipo is set to 1 or 2 by the last such condition of that tipo
                    // in list order. For example, coefficients {1.3, 0, 1.5} with durata 1 and 3
                    // on conditions 0 and 2 give idurata_car_min 3. A combination with no such
                    // condition keeps its earlier tipo.
                    idurata = 0;
                    for (j = 0; j < itot; j++)
                    {
                        q_current = c.coeff_comb[j];
                        if (q_current != 0 && Condizioni_Carico[j].carico.durata > idurata)
                        {
                            idurata = Condizioni_Carico[j].carico.durata;
                        }
                        if (q_current != 0 && Condizioni_Carico[j].tipo == 1)
                        {
                            c.tipo = 1;
                        }
                        if (q_current != 0 && Condizioni_Carico[j].tipo == 2)
                        {
                            c.tipo = 2;
                        }
                    }
                    c.idurata_car_min = idurata;  
                }
            }    
            return 1;
        }

        // =============================================================================
        // verifica dei solai;
        // =============================================================================
        public void solai_verifica(ref List<clSolaioLegno> ListSolai, ref AxVDProLib5.AxVDPro VD2D)
        {
            try
            {
                // A null list is replaced through the ref with List_solai_usati(1), so the caller
                // receives the list that was checked.
                if (ListSolai == null) { ListSolai = List_solai_usati(1); }
                foreach (clSolaioLegno s in ListSolai)
                {
                    s.controllo_congruenza_carichi_strati();
                }
                // s_comb gathers one |pneve|, |pvento| or |psisma| token for each variable load
                // present on any slab; snow on one slab and wind on another give
                // "|pneve||pvento|". The same string is given to every slab, so each slab is
                // checked against all load types found on any slab.
                string s_comb = "";
                foreach (clSolaioLegno s in ListSolai)
                {
                    if (s != null)
                    {
                        if (s.carico.carico_neve != 0)
                        {
                            if (s_comb.Contains("|pneve|") == false) { s_comb += "|pneve|"; }
                        }
                        if (s.carico.carico_vento != 0)
                        {
                            if (s_comb.Contains("|pvento|") == false) { s_comb += "|pvento|"; }
                        }
                        if (s.carico.carico_sisma != 0)
                        {
                            if (s_comb.Contains("|psisma|") == false) { s_comb += "|psisma|"; }
                        }
                    }
                }
                foreach (clSolaioLegno s in ListSolai)
                {
                    if (s != null)
                    {                        
                        s.trave.verifica_solaio_comb_opt = s_comb; // forza tutte le combinazioni (poi si verifica il minimo);
                        // Results are reset to -1 first, so a slab that is not verified, or whose
                        // check throws, holds -1 rather than an old value.
                        s.xVerifica = s.XmlDoc.CreateElement("dati_verifica");
                        s.trave.coeff_sicurezza_SLU = new double[] { -1, -1, -1, -1 };
                        s.trave.coeff_sicurezza_SLE = -1;
                        s.status_verifica_gen = -1;
                        // Only slabs with tipo 0 or below are computed. The overall status is the
                        // SLU coefficient, lowered to the SLE one when that is non-negative; SLU
                        // 1.3 and SLE 0.9 give 0.9.
                        if (s.tipo <= 0)
                        {
                            s.controllo_congruenza_carichi_strati();
                            s.trave.dati_carico_solaio_da_solaio(s);
                            s.trave.calcola_carichi_da_solaio(ref VD2D);
                            s.status_verifica_gen = s.trave.coeff_sicurezza_SLU[0];
                            if (s.trave.coeff_sicurezza_SLE >= 0) { s.status_verifica_gen = Math.Min(s.status_verifica_gen, s.trave.coeff_sicurezza_SLE); }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop: slabs already handled keep their new results, and
                // slabs not yet reached keep their earlier values.
                MessageBox.Show("Impossibile effettuare la verifica dei solai :\n" + ex.Message, "verifica solai", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // fine funzione

        // =============================================================================
        // prepara l'archivio solai x lam;
        // =============================================================================
        public void verifica_archivio_solai_xlam()
        {
            // For tipo other than 2 the list is left as it is; each slab of tipo 1 without an XLAM
            // object gets one with xlam_s 200, built by crea_strati_da_spessore(5, 200).
            if (tipo != 2)
            {
                foreach (clSolaioLegno solaio in SolaiLegno)
                {
                    if(solaio.tipo == 1)
                    {
                        if (solaio.xlam == null)
                        {
                            solaio.xlam_s = 200;
                            solaio.xlam = new clXLAM();
                            solaio.xlam.crea_strati_da_spessore(5, 200);
                        }
                    }
                }
                return;
            }
            // For tipo 2 the first slab is always kept, and from index 1 on every slab whose tag
            // is not "xlam" is removed. Removal goes through a separate list because removing from
            // SolaiLegno inside a foreach over it would throw.
            if (SolaiLegno.Count == 0) { return; }
            List<clSolaioLegno> li = new List<clSolaioLegno>();
            for (int i = 1; i < SolaiLegno.Count; i++)                
            {
                if (SolaiLegno[i].tag != "xlam")
                {
                    li.Add(SolaiLegno[i]);
                }
            }
            foreach(clSolaioLegno s in li)
            {
                SolaiLegno.Remove(s);
            }
            // Every remaining slab that lacks the "xlam" tag or an XLAM object, including a kept
            // first slab, becomes an XLAM slab of tipo 1. It gets the default 200 thickness and a
            // description built from its numero.
            foreach (clSolaioLegno s in SolaiLegno)
            {
                if (s.tag != "xlam" || s.xlam == null)
                {
                    s.tag = "xlam";
                    s.tipo = 1;
                    s.descrizione = "solaio xlam n." + s.numero.ToString();
                    s.xlam_s = 200;
                    s.xlam = new clXLAM();
                    s.xlam.crea_strati_da_spessore(5, 200);
                }
            }

        }
    }

}
