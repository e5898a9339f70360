/*
 * Holds the settings used to build an RTF document: page margins, image sizing, table layout and
 * which items to include, given as pipe-separated tag lists where "all" stands for every item. The
 * color and font fields are only usable after imposta_doc has run on a document, because they hold
 * descriptors that the document itself creates. voci_check_in_out_soll checks a tag list by its
 * tag prefixes. get_voci_x_gruppo builds a frmStampa form and uses the checkbox tags in its group
 * boxes to filter a tag list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Collections.Generic;

namespace ixraVel
{
    public class clStampaSetting
    {
        /// <summary>
        /// Each descriptor comes from doc.createColor in imposta_doc, so it belongs to that
        /// document and stays unset until then.
        /// </summary>
        public struct sColor
        {
            public DW.RtfWriter.ColorDescriptor bck_1row;
            public DW.RtfWriter.ColorDescriptor grey;
            public DW.RtfWriter.ColorDescriptor nero;
            public DW.RtfWriter.ColorDescriptor red;
            public DW.RtfWriter.ColorDescriptor blue;
        }
        /// <summary>
        /// Filled by imposta_doc through doc.createFont; the field named font is the default face
        /// and is set to the calibri descriptor.
        /// </summary>
        public struct sFont
        {
            public DW.RtfWriter.FontDescriptor times;
            public DW.RtfWriter.FontDescriptor arial;
            public DW.RtfWriter.FontDescriptor courier;
            public DW.RtfWriter.FontDescriptor calibri;
            public DW.RtfWriter.FontDescriptor verdana;
            public DW.RtfWriter.FontDescriptor font;
        }
        /// <summary>
        /// Values are assigned only by inizializza: p=10, H1=14, H2=12, table_1_row=12.
        /// </summary>
        public struct sSize
        {
            public int p;
            public int H1;
            public int H2;
            public int table_1_row;
        }
        public string relazione = "default";

        public int Wimg = 580;
        public int stampa_num_max_unioni;//impostato da frmStampa
        public int page_W = 600;
        public sFont font;
        public sColor color;
        public sSize size;

        public int Margini_T = 20; //mm
        public int Margini_B = 20; //mm
        public int Margini_L = 45; //mm
        public int Margini_R = 45; //mm
        public double r_punti_pixel = 0.75;
        public double[] w_cell_intestazione = { 200, 180, 50 };
        public double w_cell_std = 100;
        public int cell_paddings = 2;
        public string tabella_borders = "1|-1";

        public bool resize_images = true;//true= riduce se lrgh>Wimg
        public int resize_ifbigger = 1;
        public int imgs_posizione = 1;//1=centrata,2=nella tabella
        public bool stampa_img_2D_bw = true;
        public double images_scala = 1;

        public string Nodo3D_name = "Nodo3D";
        public string Nodo2D_name = "Nodo2D";

        public string stampaPF_voci = "all";
        public string footer_utente = "Studio xxxxx,\n Via xxxxxxxx";
        public string stampaU_voci = "all";
        public int stampa_file_unico = 1;// 1 -> 1 solo file , 0 separa i file


        public int stampa_num_max_verifiche = 1;
        public int stampa_num_max_sollecitazioni = 30;
        /// <summary>
        /// Sets only the sizes; imposta_doc calls it first, so sizes are also reset each time a
        /// document is set up.
        /// </summary>
        public void inizializza()
        {
            size.p = 10;
            size.H1 = 14;
            size.H2 = 12;
            size.table_1_row = 12;
        }
        /// <summary>
        /// Registers five colors and five fonts with the given document; calling it again with
        /// another document replaces the stored descriptors with that document's ones.
        /// </summary>
        public void imposta_doc(ref DW.RtfWriter.RtfDocument doc)
        {
            inizializza();

            color.grey = doc.createColor(new DW.RtfWriter.Color(20, 20, 20));
            color.nero = doc.createColor(new DW.RtfWriter.Color(10, 10, 10));
            color.bck_1row = doc.createColor(new DW.RtfWriter.Color(50, 50, 50));
            color.red = doc.createColor(new DW.RtfWriter.Color("ff0000"));
            color.blue = doc.createColor(new DW.RtfWriter.Color(0, 0, 255)); 

            font.times = doc.createFont("Times New Roman");
            font.arial = doc.createFont("Arial");
            font.courier = doc.createFont("Courier New");
            font.calibri = doc.createFont("Calibri");
            font.verdana = doc.createFont("Verdana");

            // Copies the Calibri descriptor, so code that uses font.font writes in Calibri.
            font.font = font.calibri;

        }
        /// <summary>
        /// Splits voci on '|' and returns true if any piece has a case-sensitive prefix of the
        /// group: "i_" or "input_" for "input", "output_" or "ver_" for "output", "soll_" for any
        /// group starting with "soll". Example: voci "i_a|soll_b" gives true for "input" and false
        /// for "output"; unknown groups give false.
        /// </summary>
        public bool voci_check_in_out_soll(string voci, string gruppo)
        {
            bool trovato = false;
            if (voci == "all") return true;

            string[] txt = voci.Split(new Char[] { '|' });
            if (gruppo == "input") {
                foreach (string stxt in txt)
                {
                    if (stxt.StartsWith("i_")) { trovato = true; break; }
                    if (stxt.StartsWith("input_")) { trovato = true; break; }
                }
                
                return trovato; 
            }
            if (gruppo == "output")
            {
                foreach (string stxt in txt)
                {
                    if (stxt.StartsWith("output_")) { trovato = true; break; }
                    if (stxt.StartsWith("ver_")) { trovato = true; break; }
                }
                return trovato;
            }
            if (gruppo.StartsWith("soll"))
            {
                foreach (string stxt in txt)
                {
                    if (stxt.StartsWith("soll_")) { trovato = true; break; }
                }
                return trovato;
            }

            return trovato;
        }
        /// <summary>
        /// Returns voci without the checkbox tags of the other groups. Group boxes of the requested
        /// group, plus the image and print-parameter boxes, are skipped, and each checkbox tag in
        /// the remaining input, verifiche and sollecitazioni boxes is removed as "|tag|".
        /// </summary>
        public string get_voci_x_gruppo(string voci, string gruppo)
        {
            // Empty list or empty group returns the input unchanged, with no form created.
            if (voci == "") return voci;
            if (gruppo == "") return voci;
            string res = voci;
            // The form is created only to read its group boxes and their checkbox tags.
            frmStampa f = new frmStampa();
            if (voci == "all")
            {
                // "all" is expanded to the form's full "strutture" list before filtering, so the
                // result is an explicit list.
                res = f.voci_get_gruppo("strutture", "all");
            }
            List<GroupBox> lsb = f.List_groupbox("strutture");
            string groupn;
            foreach (GroupBox gb in lsb)
            {
                groupn = gb.Name.ToLower();
                if (groupn.StartsWith("groupboxinput") && gruppo == "input") { continue; }
                if (groupn == "groupverifiche" && gruppo == "output") { continue; }
                // Exact match here, while voci_check_in_out_soll accepts any group starting with
                // "soll".
                if (groupn == "groupboxsollecitazioni" && gruppo == "sollecitazioni") { continue; }
                if (groupn == "groupboximmagini" || groupn == "groupboxparstampa") { continue; }

                bool toupdate = false;
                if (groupn == "groupboxsollecitazioni") { toupdate = true; }
                if (groupn == "groupverifiche") { toupdate = true; }
                if (groupn.StartsWith("groupboxinput")) { toupdate = true; }

                if (toupdate)
                {
                    foreach (Control c in gb.Controls)
                    {
                        if (c.GetType() == typeof(CheckBox))
                        {
                            // A tag is matched only when a '|' stands on both sides of it, so the
                            // first and last tags are removed only if the list starts and ends
                            // with '|'.
                            string sc = "|" + c.Tag.ToString() + "|";
                            res = res.Replace(sc, "");
                        }
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Delegates to get_voci_x_gruppo with the same arguments.
        /// </summary>
        public string get_voci_x_gruppo_new(string voci, string gruppo)
        {
            return get_voci_x_gruppo( voci, gruppo);
        }
    }
}
