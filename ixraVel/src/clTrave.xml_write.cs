/*
 * Serializes the current clTrave instance into a new "trave" element created from the caller's
 * XmlDocument, which the caller must then insert. Scalar fields become attributes. Collections and
 * owned objects become child elements built by each object's own xml_write, and all of them share
 * the same Doc. Most of the work runs inside one try block: if it fails, a message box is shown
 * and the element is still returned with whatever was written before the failure. Appoggi is
 * appended after that block in every case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
namespace ixraVel
{
    public partial class clTrave : IDisposable
    {
        /// <summary>
        /// Returns an element owned by Doc but not attached to it, so the caller decides where it
        /// goes. Doc is handed on to every child's xml_write, so every nested node comes from this
        /// same document, as AppendChild requires. The method returns even after a caught failure,
        /// so a returned element does not prove that every field was written.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument Doc)
        {
            System.Xml.XmlElement xml_n_trave;
            // xml_n_sottonodo is reused for each section, either as the current container or as a
            // freshly written child. xml_figlio_copia holds the node that func_xml_copia_nodo
            // returns for the node fields.
            System.Xml.XmlNode xml_n_sottonodo,
                xml_figlio_copia;
            int i;
            // S collects the pipe-joined text of several arrays; it is reset before each use, and
            // only its value at each SetAttribute call is written.
            string S;

            xml_n_trave = Doc.CreateElement("trave");
            // These four attributes are set before the try block, so an exception here skips the
            // message box handler and leaves the method without returning an element.
            xml_n_trave.SetAttribute("numero", this.numero.ToString());
            xml_n_trave.SetAttribute("piano", this.piano.ToString());
            xml_n_trave.SetAttribute("tipo_materiale", this.tipo_materiale.ToString());
            xml_n_trave.SetAttribute("cpn", this.capriata_numero.ToString());
            // From here to the catch the work is best effort: the first exception stops the
            // remaining attributes and children, and the partly filled element is still returned.
            try
            {
                xml_n_trave.SetAttribute("a1", this.a1.ToString());
                xml_n_trave.SetAttribute("a1_ass", this.a1_ass.ToString());
                xml_n_trave.SetAttribute("a1cg_ass", this.a1cg_ass.ToString());
                xml_n_trave.SetAttribute("a2", this.a2.ToString());
                xml_n_trave.SetAttribute("a2_ass", this.a2_ass.ToString());
                xml_n_trave.SetAttribute("a2cg_ass", this.a2cg_ass.ToString());
                xml_n_trave.SetAttribute("a3c", this.a3c.ToString());
                xml_n_trave.SetAttribute("a3t", this.a3t.ToString());
                xml_n_trave.SetAttribute("a4c", this.a4c.ToString());
                xml_n_trave.SetAttribute("a4t", this.a4t.ToString());
                xml_n_trave.SetAttribute("alfa_rifollamento", this.alfa_rifollamento.ToString());
                xml_n_trave.SetAttribute("b", this.b.ToString());
                xml_n_trave.SetAttribute("colorbylayer", this.colorbylayer.ToString());
                xml_n_trave.SetAttribute("colorstring", this.colorstring);
                xml_n_trave.SetAttribute("colorTransparency", this.colorTransparency.ToString());
                xml_n_trave.SetAttribute("nome", this.nome);
                xml_n_trave.SetAttribute("id", this.id);
                xml_n_trave.SetAttribute("descrizione", this.descrizione);
                xml_n_trave.SetAttribute("dzc", this.dzc.ToString());
                xml_n_trave.SetAttribute("Lappoggio", this.Lappoggio.ToString());
                xml_n_trave.SetAttribute("esiste", this.esiste.ToString());
                xml_n_trave.SetAttribute("tv", tv.ToString());
                xml_n_trave.SetAttribute("pg", pg.ToString());
                xml_n_trave.SetAttribute("status_verifica", status_verifica);
                xml_n_trave.SetAttribute("tag", tag.ToString());
                xml_n_trave.SetAttribute("stampa", stampa.ToString());
                xml_n_trave.SetAttribute("pg1_show", pg1_show);
                xml_n_trave.SetAttribute("disegna_da_profilo", disegna_da_profilo.ToString());
                xml_n_trave.SetAttribute("ptg", priorita_taglio.ToString());
                xml_n_trave.SetAttribute("clserv", classe_servizio.ToString());
                xml_n_trave.SetAttribute("forma", forma.ToString());
                // The three shape values are written only when forma is zero or more, so a reader
                // must treat them as absent when forma is negative.
                if (this.forma >= 0)
                {
                    xml_n_trave.SetAttribute("forma_alfa", this.forma_alfa.ToString());
                    xml_n_trave.SetAttribute("forma_r_m", this.forma_r_m.ToString());
                    xml_n_trave.SetAttribute("forma_t", this.forma_t.ToString());
                }
                // constrainI is written only together with its array; when constrainI_arr is null,
                // neither attribute appears, even if constrainI holds text.
                if (this.constrainI_arr != null)
                {
                    xml_n_trave.SetAttribute("constrainI", this.constrainI);
                    xml_n_trave.SetAttribute("constrainI_arr", clFunctionsGen.Array_to_string(this.constrainI_arr, "db", "|", 1));
                }
                if (this.constrainF_arr != null)
                {
                    xml_n_trave.SetAttribute("constrainF", this.constrainF);
                    xml_n_trave.SetAttribute("constrainF_arr", clFunctionsGen.Array_to_string(this.constrainF_arr, "db", "|", 1));
                }

                // The container is appended before it is filled and is written even with no
                // entries, giving an empty forature element. A null Forature throws inside the try
                // and ends the write here.
                xml_n_sottonodo = Doc.CreateElement("forature");
                xml_n_trave.AppendChild(xml_n_sottonodo);
                foreach (clForatura forat in this.Forature)
                {
                    xml_n_sottonodo.AppendChild(forat.xml_write(ref Doc));
                }

                // Attributes can be set at any point, because their order carries no meaning in
                // XML. Children keep the order in which they are appended, so moving a child block
                // changes the document layout.
                xml_n_trave.SetAttribute("h", this.h.ToString());
                xml_n_trave.SetAttribute("L", this.L.ToString());
                xml_n_trave.SetAttribute("layername", this.layername);
                // When legno is present, its element goes directly under this one with no wrapping
                // container.
                if (this.legno != null)
                {
                    xml_n_trave.AppendChild(this.legno.xml_write(ref Doc));
                }

                xml_n_sottonodo = Doc.CreateElement("parametri");
                xml_n_trave.AppendChild(xml_n_sottonodo);
                foreach (clParametro par in this.Parametri)
                {
                    xml_n_sottonodo.AppendChild(par.xml_write(ref Doc));
                }
                // Each value is followed by a separator, so the text always ends in "|": a Pin of
                // {0, 5, 2} becomes "0|5|2|", and an empty array gives "". Pin is not
                // null-checked, so a null array is caught by the handler below.
                S = "";
                for (i = 0; i < this.Pin.Length; i++)
                {
                    S = S + this.Pin[i].ToString() + "|";
                }
                xml_n_trave.SetAttribute("Pin", S);
                S = "";
                for (i = 0; i < this.Pfin.Length; i++)
                {
                    S = S + this.Pfin[i].ToString() + "|";
                }
                xml_n_trave.SetAttribute("Pfin", S);

                xml_n_trave.SetAttribute("pl_auto", this.pl_auto.ToString());
                xml_n_trave.SetAttribute("Rfxf", this.Rfxf.ToString());
                xml_n_trave.SetAttribute("Rfxi", this.Rfxi.ToString());
                xml_n_trave.SetAttribute("Rfyf", this.Rfyf.ToString());
                xml_n_trave.SetAttribute("Rfyi", this.Rfyi.ToString());
                xml_n_trave.SetAttribute("Rxy", this.Rxy.ToString());
                xml_n_trave.SetAttribute("Rxz", this.Rxz.ToString());
                xml_n_trave.SetAttribute("Rz", this.Rz.ToString());
                xml_n_trave.SetAttribute("Rotazioni", this.Rotazioni);
                xml_n_trave.SetAttribute("sez_numero", this.sez_numero.ToString());
                xml_n_trave.SetAttribute("smussatura_dx_dx", this.smussatura_dx_dx.ToString());
                xml_n_trave.SetAttribute("smussatura_dx_dz", this.smussatura_dx_dz.ToString());
                xml_n_trave.SetAttribute("smussatura_sx_dx", this.smussatura_sx_dx.ToString());
                xml_n_trave.SetAttribute("smussatura_sx_dz", this.smussatura_sx_dz.ToString());
                xml_n_trave.SetAttribute("tag_x_p", this.tag_x_p.ToString());
                xml_n_trave.SetAttribute("tag_x_s", this.tag_x_s.ToString());
                xml_n_trave.SetAttribute("tag_y_p", this.tag_y_p.ToString());
                xml_n_trave.SetAttribute("tag_y_s", this.tag_y_s.ToString());
                xml_n_trave.SetAttribute("tipo", this.tipo.ToString());
                xml_n_trave.SetAttribute("Volume", this.Volume.ToString());
                // For each optional node field, the child's element is passed to
                // func_xml_copia_nodo together with the name used here (filo_in, filo_fin,
                // nodo2D_in and so on). Only the node that call returns is appended, not the one
                // from xml_write.
                if (this.filo_in != null)
                {
                    xml_n_sottonodo = this.filo_in.xml_write(ref Doc);
                    xml_figlio_copia = clFunctionsGen.func_xml_copia_nodo(Doc, "filo_in", xml_n_sottonodo, true, true, true, "");
                    xml_n_trave.AppendChild(xml_figlio_copia);
                }
                if (this.filo_fin != null)
                {
                    xml_n_sottonodo = this.filo_fin.xml_write(ref Doc);
                    xml_figlio_copia = clFunctionsGen.func_xml_copia_nodo(Doc, "filo_fin", xml_n_sottonodo, true, true, true, "");
                    xml_n_trave.AppendChild(xml_figlio_copia);
                }
                if (this.nodo2D_in != null)
                {
                    xml_n_sottonodo = this.nodo2D_in.xml_write(ref Doc);
                    xml_figlio_copia = clFunctionsGen.func_xml_copia_nodo(Doc, "nodo2D_in", xml_n_sottonodo, true, true, true, "");
                    xml_n_trave.AppendChild(xml_figlio_copia);
                }
                if (this.nodo2D_fin != null)
                {
                    xml_n_sottonodo = this.nodo2D_fin.xml_write(ref Doc);
                    xml_figlio_copia = clFunctionsGen.func_xml_copia_nodo(Doc, "nodo2D_fin", xml_n_sottonodo, true, true, true, "");
                    xml_n_trave.AppendChild(xml_figlio_copia);
                }
                if (this.nodo3D_in != null)
                {
                    xml_n_sottonodo = this.nodo3D_in.xml_write(ref Doc);
                    xml_figlio_copia = clFunctionsGen.func_xml_copia_nodo(Doc, "nodo3D_in", xml_n_sottonodo, true, true, true, "");
                    xml_n_trave.AppendChild(xml_figlio_copia);
                }
                if (this.nodo3D_fin != null)
                {
                    xml_n_sottonodo = this.nodo3D_fin.xml_write(ref Doc);
                    xml_figlio_copia = clFunctionsGen.func_xml_copia_nodo(Doc, "nodo3D_fin", xml_n_sottonodo, true, true, true, "");
                    xml_n_trave.AppendChild(xml_figlio_copia);
                }

                // scostamenti_fili and scostamenti_z_sup use the same trailing-separator format as
                // Pin and must be non-null. scostamenti_Psoll below is skipped entirely when it is
                // null.
                S = "";
                for (i = 0; i < this.scostamenti_fili.Length; i++)
                {
                    S = S + this.scostamenti_fili[i].ToString() + "|";
                }
                xml_n_trave.SetAttribute("scostamenti_fili", S);
                S = "";
                for (i = 0; i < this.scostamenti_z_sup.Length; i++)
                {
                    S = S + this.scostamenti_z_sup[i].ToString() + "|";
                }
                xml_n_trave.SetAttribute("scostamenti_z_sup", S);
                if (this.scostamenti_Psoll != null)
                {
                    S = "";
                    for (i = 0; i < this.scostamenti_Psoll.Length; i++)
                    {
                        S = S + this.scostamenti_Psoll[i].ToString() + "|";
                    }
                    xml_n_trave.SetAttribute("scostamenti_Psoll", S);
                }

                // The flag is stored as "1" or "0" rather than bool.ToString's "True" or "False",
                // so any reader must expect these digits.
                S = "0";
                if (this.Carichi_da_CDS == true)
                {
                    S = "1";
                }
                xml_n_trave.SetAttribute("Carichi_da_CDS", S);

                // carichi and carichiCDS each get their own container, written even when empty, so
                // the two load lists stay separate in the output.
                xml_n_sottonodo = Doc.CreateElement("carichi");
                xml_n_trave.AppendChild(xml_n_sottonodo);
                foreach (clCarico item in this.carichi)
                {
                    xml_n_sottonodo.AppendChild(item.xml_write(ref Doc));
                }


                xml_n_sottonodo = Doc.CreateElement("carichiCDS");
                xml_n_trave.AppendChild(xml_n_sottonodo);
                foreach (clCarico item in this.carichiCDS)
                {
                    xml_n_sottonodo.AppendChild(item.xml_write(ref Doc));
                }

                xml_n_trave.SetAttribute("CDS_Rot", this.CDS_Rot.ToString());
                xml_n_trave.SetAttribute("CDS_nodoIn", this.CDS_nodoIn.ToString());
                // Only elements 0 and 1 of CDS_Alt, CDS_Nodi and CDS_Fili are written, joined
                // without a trailing separator; for example {3, 7} gives "3|7". Each array needs
                // at least two entries, otherwise the index throws and the handler stops the write
                // here.
                xml_n_trave.SetAttribute("CDS_Alt", this.CDS_Alt[0] + "|" + this.CDS_Alt[1]);
                xml_n_trave.SetAttribute("CDS_Nodi", this.CDS_Nodi[0] + "|" + this.CDS_Nodi[1]);
                xml_n_trave.SetAttribute("CDS_Fili", this.CDS_Fili[0] + "|" + this.CDS_Fili[1]);
                xml_n_trave.SetAttribute("CDS_sezione_num", this.CDS_sezione_num);
                xml_n_trave.SetAttribute("CDS_sezione_sigla", this.CDS_sezione_sigla);
                xml_n_trave.SetAttribute("CDS_asta3D_num", this.CDS_asta3D_num);
                xml_n_trave.SetAttribute("CDS_asta3D_num_ms", this.CDS_asta3D_num_multiselect);
                xml_n_trave.SetAttribute("CDS_asta3D_piano", this.CDS_asta3D_piano);
                xml_n_trave.SetAttribute("CDS_asta3D_tipo", this.CDS_asta3D_tipo);
                xml_n_trave.SetAttribute("CDS_msnd", this.CDS_modest_snd.ToString());
                xml_n_trave.SetAttribute("CDS_asta2D_num", this.CDS_asta2D_num);
                xml_n_trave.SetAttribute("CDS_asta3D_tratto", this.CDS_asta3D_tratto);
                xml_n_trave.SetAttribute("CDS_asta3D_tratti", this.CDS_asta3D_tratti);

                xml_n_trave.SetAttribute("CDS_coord_nodo_in", clFunctionsGen.Array_to_string(this.CDS_coord_nodo_in, "double", "|", 1));
                xml_n_trave.SetAttribute("CDS_coord_nodo_fin", clFunctionsGen.Array_to_string(this.CDS_coord_nodo_fin, "double", "|", 1));

                xml_n_trave.SetAttribute("CDS_mat_num", this.CDS_mat_num);
                xml_n_trave.SetAttribute("CDS_geom_auto", this.CDS_geom_auto.ToString());

                xml_n_trave.SetAttribute("Carichi_opt_verifica_rif", this.Carichi_opt_verifica_rif.ToString());
                S = "";
                for (i = 0; i < this.Carichi_opt_verifica_carichi.Length; i++)
                {
                    S = S + this.Carichi_opt_verifica_carichi[i].ToString() + "|";
                }
                xml_n_trave.SetAttribute("Carichi_opt_verifica_carichi", S);


                // S is built here but written only after Carichi_opt_verifica_show is set, so no
                // other use of S may come between this loop and the descr attribute.
                S = "";
                for (i = 0; i < this.Carichi_opt_verifica_descr.Length; i++)
                {
                    S = S + this.Carichi_opt_verifica_descr[i] + "|";
                }
                xml_n_trave.SetAttribute("Carichi_opt_verifica_show", clFunctionsGen.Array_to_string(this.Carichi_opt_verifica_show, "int", "|", 1));
                xml_n_trave.SetAttribute("Carichi_opt_verifica_descr", S);
                xml_n_trave.SetAttribute("opt_ver_print", this.opt_ver_print.ToString());

                xml_n_trave.SetAttribute("carichi_show", this.carichi_show.ToString());
                xml_n_trave.SetAttribute("carichi_stampa", this.carichi_stampa.ToString());
                xml_n_trave.SetAttribute("carico_distribuito", this.carico_distribuito.ToString());
                xml_n_trave.SetAttribute("carico_distribuito_opt_show", this.carico_distribuito_opt_show.ToString());
                xml_n_trave.SetAttribute("carichi_opt_verifica_show_categ", this.carichi_opt_verifica_show_categ.ToString());
                xml_n_trave.SetAttribute("carichi_num_max_verifica", this.carichi_num_max_verifica.ToString());

                // carico_fuoco is not null-checked; its element is wrapped in a carichi_fuoco
                // container that holds exactly that one child.
                xml_n_sottonodo = Doc.CreateElement("carichi_fuoco");
                xml_n_trave.AppendChild(xml_n_sottonodo);
                xml_n_sottonodo.AppendChild(this.carico_fuoco.xml_write(ref Doc));

                xml_n_trave.SetAttribute("cso", this.carico_solaio_opt.ToString());
                xml_n_trave.SetAttribute("csoN", this.carico_solaio_opt_N.ToString());
                xml_n_trave.SetAttribute("csoSbalzi", clFunctionsGen.Array_to_string(this.carico_solaio_sbalzi, "string", "|", 1));
                xml_n_trave.SetAttribute("csoRz", this.carico_solaio_Rz.ToString());
                xml_n_trave.SetAttribute("csRG", this.carico_solaio_Rx_glob.ToString());

                // Values are rounded to two decimals before writing. Math.Round with no mode
                // rounds halves to even, so 0.8765 becomes 0.88 and 0.125 becomes 0.12.
                xml_n_trave.SetAttribute("inst_Kcx", Math.Round(inst_Kcx, 2).ToString());
                xml_n_trave.SetAttribute("inst_Kcy", Math.Round(inst_Kcy, 2).ToString());

                xml_n_trave.SetAttribute("inst_lamda_rel_x", Math.Round(inst_lamda_rel_x, 2).ToString());
                xml_n_trave.SetAttribute("inst_lamda_rel_y", Math.Round(inst_lamda_rel_y, 2).ToString());
                xml_n_trave.SetAttribute("inst_lamdax", Math.Round(inst_lamdax, 2).ToString());
                xml_n_trave.SetAttribute("inst_lamday", Math.Round(inst_lamday, 2).ToString());

                xml_n_trave.SetAttribute("freccia_rLsplim", this.freccia_rLsplim.ToString());
                xml_n_trave.SetAttribute("freccia_rLsplim_el", this.freccia_rLsplim_el.ToString());
                xml_n_trave.SetAttribute("delta_lim_pilastri", this.delta_lim_pilastri.ToString());
                xml_n_trave.SetAttribute("f_net", this.freccia_net.ToString());
                xml_n_trave.SetAttribute("f_inst", this.freccia_inst.ToString());
                xml_n_trave.SetAttribute("f_lim", this.freccia_lim.ToString());
                xml_n_trave.SetAttribute("f_lim_el", this.freccia_lim_el.ToString());
                xml_n_trave.SetAttribute("f_def_taglio", this.freccia_def_taglio.ToString());
                // opt_ver_print was already set above. SetAttribute replaces the value of an
                // existing attribute, so the element still carries a single opt_ver_print.
                xml_n_trave.SetAttribute("opt_ver_print", this.opt_ver_print.ToString());

                // The four fire-check attributes are written only when fuoco_opt_verifica is zero
                // or more; a negative value leaves all of them out, including the exposure array.
                if (this.fuoco_opt_verifica >= 0)
                {
                    xml_n_trave.SetAttribute("F_ov", this.fuoco_opt_verifica.ToString());
                    xml_n_trave.SetAttribute("F_el", clFunctionsGen.Array_to_string(this.fuoco_esposizione_lato, "db", "|", 1));
                    xml_n_trave.SetAttribute("F_ccs", this.fuoco_crid_carichi_SLU.ToString());
                    xml_n_trave.SetAttribute("F_treq", this.fuoco_treq.ToString());
                }

                xml_n_trave.SetAttribute("spt", this.solaio_passo_travi.ToString());
                xml_n_trave.SetAttribute("Ltravever", this.Ltravever.ToString());
                xml_n_trave.SetAttribute("schema_carichi", this.schema_carichi.ToString());

                // When present, Carico_solaio is wrapped in its own Carico_solaio container.
                if (this.Carico_solaio != null)
                {
                    this.Carico_solaio.xml_write(ref Doc);
                    xml_n_sottonodo = Doc.CreateElement("Carico_solaio");
                    xml_n_trave.AppendChild(xml_n_sottonodo);
                    xml_n_sottonodo.AppendChild(this.Carico_solaio.xml_write(ref Doc));
                }

                // asta_acciaio_data, when present, is appended directly with no container.
                if (this.asta_acciaio_data != null)
                {
                    xml_n_trave.AppendChild(this.asta_acciaio_data.xml_write(ref Doc));
                }
                // A null sovraccarichi is replaced on the object itself with an empty list, so
                // writing also initialises that field. Whenever this point is reached, a
                // sovraccarichi container is emitted, even if it is empty.
                if (this.sovraccarichi == null)
                {
                    this.sovraccarichi = new List<clSovraccarico>();
                }

                xml_n_sottonodo = Doc.CreateElement("sovraccarichi");
                xml_n_trave.AppendChild(xml_n_sottonodo);
                foreach (clSovraccarico item in this.sovraccarichi)
                {
                    xml_n_sottonodo.AppendChild(item.xml_write(ref Doc));
                }

                // Unlike the other children, SezXlam receives the container already created and
                // fills it itself instead of returning a node; the container is appended after it
                // is filled.
                if (this.SezXlam != null)
                {
                    xml_n_sottonodo = Doc.CreateElement("SezXlam");
                    this.SezXlam.xml_write(xml_n_sottonodo);
                    xml_n_trave.AppendChild(xml_n_sottonodo);
                }
            }
            catch (Exception ex)
            {
                // The message includes nome and the exception text, and execution then goes on to
                // Appoggi and the return, so a save can continue with this element incomplete.
                MessageBox.Show("Impossibile salvare correttamente i dati dell'asta in legno : " + this.nome + "\n\n" + ex.Message);
            }
            // Appoggi is written outside the try block, so it is appended even after a caught
            // failure, and an exception from its own xml_write is not handled here. The false
            // argument is passed on unchanged.
            if (this.Appoggi != null)
            {
                xml_n_trave.AppendChild(this.Appoggi.xml_write(ref Doc, false));
            }
            return xml_n_trave;
        }
    }
}
