/*
 * Holds the data for one layered timber panel: layer thicknesses, timber class, verification
 * section, joint options, a list of [start, end] length intervals (tratti) and eight
 * sliding-connection records. Instances start from field defaults and are filled either by
 * copia_da_parete, which copies from the XLam of another wall and hands each connection to
 * copy_connscorr, or by xml_read. xml_read and xml_write use the same attribute names and child
 * element names, and each connection is serialised by its own xml_read or xml_write under an
 * element named after its field. The thickness helpers (spessore, crea_strati_da_spessore,
 * tavola_s_set, tavola0_s_set) all work from the strati list, so that list must be filled before
 * thicknesses are derived.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ixraVel;
using System.Xml.Linq;
namespace ixraVel
{
    /// <summary>
    /// Field initialisers supply the value of anything that copia_da_parete or xml_read leaves
    /// untouched, so these defaults are what a panel built without data carries.
    /// </summary>
    [Serializable]
    public class clXLAM
    {

        public int numero = 1;
        public string descrizione = "";

        public string sez_num = "1";
        public string legno_classe = "C24";

        /// <summary>
        /// Layer thicknesses in stacking order. spessore sums them, and xml_read keeps only
        /// positive entries, so a loaded list holds no zero or negative layers.
        /// </summary>
        public List<double> strati = new List<double>();
        public int primo_strato_verticale = 1;
        public List<string[]> ListaSezioni = new List<string[]>();

        public string sez_verifica = "1";
        public int isez_verifica;
        public double quota_verifica = 50;

        public double tavola_h = 200;
        /// <summary>
        /// Set only through tavola_s_set, which falls back to the average layer thickness when it
        /// is given a non-positive value.
        /// </summary>
        public double tavola_s;
        public int giunz_pannelli_opt = 2;
        public int giunz_pannelli_in_fin;
        public string[] giunz_pannelli_tipi = new string[] {"nessuna",
                                                            "1 tav. interna",
                                                            "2 tav. esterne",
                                                            "mezzo legno",
                                                            "viti a X" };
        public int scorrimento_opt_su_solaio_old = 1;
        public int scorrimento_opt_elev_dir_old = 1;


        /// <summary>
        /// Each connection starts from the preset that inizializza picks for its mode string; for
        /// example "xlam_parete_ca" gives tag "parete-ca", numero 1 and two option labels.
        /// </summary>
        public clconnessine_scorrimento connscorr_dir_ca = new clconnessine_scorrimento("xlam_parete_ca");
        public clconnessine_scorrimento connscorr_radice_ca = new clconnessine_scorrimento("radice");
        public clconnessine_scorrimento connscorr_parete_parete = new clconnessine_scorrimento("xlam_parete_parete");
        public clconnessine_scorrimento connscorr_parete_radice = new clconnessine_scorrimento("xlam_parete_radice");
        public clconnessine_scorrimento connscorr_parete_solaio = new clconnessine_scorrimento("xlam_parete_solaio");
        /// <summary>
        /// The mode strings "xlam_solaio_parete" and "xlam_cordolo_parete" match no case in
        /// inizializza, so these two connections keep the class field defaults until xml_read or a
        /// copy sets them.
        /// </summary>
        public clconnessine_scorrimento connscorr_solaio_parete = new clconnessine_scorrimento("xlam_solaio_parete");
        public clconnessine_scorrimento connscorr_cordolo_parete = new clconnessine_scorrimento("xlam_cordolo_parete");
        public clconnessine_scorrimento connscorr_alustart = new clconnessine_scorrimento("alustart");

        /// <summary>
        /// L_tot_tratti and L_tratti read each entry as [start, end], so every array needs at least
        /// two values; xml_read appends one entry per "tratti/tratto" element.
        /// </summary>
        public List<double[]> ListTratti = new List<double[]>();
        public List<double[]> ListTratti_sottofinestre = new List<double[]>();


        /// <summary>
        /// The EXTRA_DATA_XLAM node found by the last xml_read, or null when that node was absent;
        /// xml_write writes its content back unchanged.
        /// </summary>
        public XmlNode xExtraData = null;

        public clXLAM() { } // fine Costruttore


        /// <summary>
        /// Does nothing when the wall or its XLam is null. numero, quota_verifica, isez_verifica,
        /// tavola_s and giunz_pannelli_in_fin are not copied, and when btratti is false
        /// sez_verifica and ListTratti also keep their current values.
        /// </summary>
        public void copia_da_parete(ref clParete_PlatformFrame parete_orig, bool btratti)
        {
            if (parete_orig == null) return;
            if (parete_orig.XLam == null) return;
            this.sez_num = parete_orig.XLam.sez_num;
            this.legno_classe = parete_orig.XLam.legno_classe;
            this.primo_strato_verticale = parete_orig.XLam.primo_strato_verticale;
           
            this.tavola_h = parete_orig.XLam.tavola_h;
            this.giunz_pannelli_opt  = parete_orig.XLam.giunz_pannelli_opt;
            this.descrizione = parete_orig.XLam.descrizione;

            // A new list is built, so later edits to this panel's layers leave the source wall's
            // layers unchanged.
            this.strati = new List<double>();
            foreach (double s in parete_orig.XLam.strati)
            {
                double s0 = s;
                strati.Add(s0);
            }
            if (btratti)
            {
                this.sez_verifica = parete_orig.XLam.sez_verifica;

                // The list is new, but each double[] is the same array object as in the source, so
                // changing a tratto's values in place changes it in both walls.
                this.ListTratti = new List<double[]>();
                foreach (double[] tratto in parete_orig.XLam.ListTratti)
                {
                    double[] tratto2 = tratto;
                    this.ListTratti.Add(tratto2);
                }
            }

            // With mode 1 nome and numero are copied as well. If a destination field is null,
            // copy_connscorr creates it, and the ref argument stores the new object back in this
            // field.
            this.copy_connscorr(ref parete_orig.XLam.connscorr_dir_ca, ref this.connscorr_dir_ca,1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_parete_parete, ref this.connscorr_parete_parete, 1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_parete_radice, ref this.connscorr_parete_radice, 1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_parete_solaio, ref this.connscorr_parete_solaio, 1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_radice_ca, ref this.connscorr_radice_ca, 1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_cordolo_parete, ref this.connscorr_cordolo_parete, 1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_alustart, ref this.connscorr_alustart, 1);
            this.copy_connscorr(ref parete_orig.XLam.connscorr_solaio_parete, ref this.connscorr_solaio_parete, 1);
        }
        /// <summary>
        /// Copies option labels, the selected option, connector and anchor numbers, layout, archive
        /// element and spacing, and returns with no change when conn_orig is null. b_elemento,
        /// chiodatura, dist_min_bordo, ancoranti_num, the Vrk values and the two description
        /// strings for connection and anchor keep the destination's values.
        /// </summary>
        public void copy_connscorr(ref clconnessine_scorrimento conn_orig, ref clconnessine_scorrimento connessione_dest,int mode)
        {

            if (conn_orig == null) return;
            if (connessione_dest == null) connessione_dest = new clconnessine_scorrimento(conn_orig.tag);
            // Builds a fresh array and fills it element by element, so the two connections do not
            // share labels; copy_to in clconnessine_scorrimento passes the same array object
            // instead.
            connessione_dest.opt_arr = new string[conn_orig.opt_arr.Length];
            for (int j = 0; j < connessione_dest.opt_arr.Length; j++)
            {
                connessione_dest.opt_arr[j] = conn_orig.opt_arr[j];
            }
            connessione_dest.descrizione = conn_orig.descrizione;            
            connessione_dest.ancoraggio_num = conn_orig.ancoraggio_num;
            connessione_dest.connettore1_num = conn_orig.connettore1_num;
            connessione_dest.connettore2_num = conn_orig.connettore2_num;
            connessione_dest.disposizione = conn_orig.disposizione;

            connessione_dest.num_elemento_archivio = conn_orig.num_elemento_archivio;            
            
            connessione_dest.opt = conn_orig.opt;
            connessione_dest.passo_max = conn_orig.passo_max;
            connessione_dest.tag = conn_orig.tag;
            
            // A mode of 0 or less leaves the destination's nome and numero as they were.
            if (mode > 0)
            {

                connessione_dest.tag = conn_orig.tag;
                connessione_dest.nome = conn_orig.nome;
                connessione_dest.numero = conn_orig.numero;
            }

        } // Fine copy_connscorr
     

      

        /// <summary>
        /// Calcola la lunghezza totale dei tratti
        /// </summary>
        public double L_tot_tratti()
        {
            // Each tratto adds end minus start; for [0, 1200] and [1500, 3000] the total is 1200 +
            // 1500 = 2700. A null list gives 0, and an empty list gives 0 through the loop.
            if (ListTratti == null) return 0;
            double s = 0;
            foreach (double[] t in ListTratti)
            {
                s += t[1] - t[0];
            }
            return s;
        }

        /// <summary>
        /// Calcola la rigidezza K fless normale alla direzione della parete in vista
        /// </summary>
        /// <param name="dir">0 xlam sollecitato in direzione normale alla parete del pearo, 1 = xlam sollecitato in direzione trasversale al piano del pearo (parallelo al piano)</param>
        public double Kfless(int dir, double b)
        {
            if (strati == null) return 0;
            double k = 0;
            double sp = spessore();
            if (sp == 0) return 0;
            if (strati.Count == 0) crea_strati_da_spessore(0, -1);

            for (int j = 0; j < strati.Count; j++)
            {
                int dispari = clFunctionsGen.func_is_dispari(j + 1);
                if (dispari == 1 && primo_strato_verticale == 0)
                {
                    // fibre orizzontali
                }
            }

            return k;
        }


           /// <summary>
        /// Restituisce le lunghezze dei tratti
        /// </summary>
        public double[] L_tratti()
        {
            // A null or empty list yields a one-element array holding 0, so callers always receive
            // at least one length. Otherwise entry j is end minus start of tratto j; for example
            // [500, 2500] gives 2000.
            if (ListTratti == null) return new double[1];
            if (ListTratti.Count == 0) return new double[1];
            double[] L_arr = new double[ListTratti.Count];
            int j = -1;
            foreach (double[] tratto in ListTratti)
            {
                j++;
                L_arr[j] = tratto[1] - tratto[0];
            }
            return L_arr;
        }


          /// <summary>
          /// Total thickness as the sum of all layers; an empty list gives 0, which makes Kfless
          /// return 0 and tavola_s_set store 0.
          /// </summary>
          public double spessore()
        {
            double sp = 0;
            foreach (double d in strati)
            {
                double d2 = d;
                sp += d2;
            }
            return sp;
        }
      /// <summary>
      /// Replaces strati with numstrati equal layers. A non-positive sp falls back to the current
      /// total, and to 200 when that is also 0; numstrati 0 means 5. Each layer is sp / numstrati
      /// rounded to three decimals, so sp 100 with 3 layers gives 33.333 each, a total of 99.999.
      /// </summary>
      public void crea_strati_da_spessore(int numstrati, double sp)
        {
            if (sp <= 0)
            {
                sp = this.spessore();
            }
            if (sp == 0)
            {
                sp = 200;
            }
            if (numstrati == 0)
            {
                numstrati = 5;
            }
            double sinq = Math.Round(sp / numstrati, 3);
            // The fallback thickness was taken from the old layers above, so the list can only be
            // replaced after that point.
            this.strati = new List<double>();
            for (int j = 0; j < numstrati; j++)
            {
                this.strati.Add(sinq);
            }
        }

        /// <summary>
        /// A positive spess is stored as given. Otherwise the average layer thickness is stored:
        /// strati 40, 20, 40 gives 100 / 3 ≈ 33.33, and with no layers the divisor becomes 5 and
        /// the result is 0.
        /// </summary>
        public double tavola_s_set(double spess)
        {
            if (spess <= 0)
            {
                int numstrati = strati.Count;
                if (numstrati == 0)
                {
                    numstrati = 5;
                }
                spess = spessore() / numstrati;
            }
            tavola_s = spess;
            return spess;
        }
        /// <summary>
        /// Unlike tavola_s_set, this stores nothing and only returns a value. sp is accepted when
        /// it lies strictly between 0 and the total thickness; otherwise the first layer is
        /// returned when it is positive, and the average layer in the last case. For example,
        /// strati 30, 20, 30 with sp 100 returns 30, because 100 is not below 80.
        /// </summary>
        public double tavola0_s_set(double sp)
        {
            if (sp > 0 & sp < this.spessore())
            {
                return sp;
            }
            if (strati.Count > 0 && strati[0] > 0) return strati[0];
            int numstrati = strati.Count;
            if (numstrati == 0)
            {
                numstrati = 5;
            }
            return spessore() / numstrati;
        }


        /// <summary>
        /// Restituisce la eventualmente classe legno
        /// </summary>
        public string tavola_legno_classe()
        {
            // The text is lowercased first, so only the "gl" prefix comes back as a capital C: "GL
            // 28h" becomes "C28", while "C24" becomes "c24". Every "h", every "o" and all spaces
            // are removed.
            string lc0 = this.legno_classe.ToLower().Replace("gl", "C").Replace("h", "").Replace("o", "").Replace(" ", "");
            // The fallback applies only when nothing is left after the replacements, as with "" or
            // "h".
            if (lc0 == "") lc0 = "C24";
            return lc0;
        }

    
        
        //xml READ/WRITE
        public void xml_read(System.Xml.XmlNode xNode)
        {

            // Any exception ends reading silently; fields set before it keep their new values, and
            // the rest keep their previous ones.
            try
            {

                // Each attribute is optional, and a missing one leaves its field at the value it
                // already had.
                if (xNode.Attributes.GetNamedItem("descrizione") != null) this.descrizione = xNode.Attributes.GetNamedItem("descrizione").Value;
                if (xNode.Attributes.GetNamedItem("sez_num") != null) this.sez_num = xNode.Attributes.GetNamedItem("sez_num").Value;
                if (xNode.Attributes.GetNamedItem("sez_v") != null) this.sez_verifica = xNode.Attributes.GetNamedItem("sez_v").Value;
                if (xNode.Attributes.GetNamedItem("sez_vq") != null) this.quota_verifica = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("sez_vq").Value);
                if (xNode.Attributes.GetNamedItem("isez_v") != null) this.isez_verifica = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("isez_v").Value);
                if (xNode.Attributes.GetNamedItem("legno_classe") != null) this.legno_classe = xNode.Attributes.GetNamedItem("legno_classe").Value;                
                if (xNode.Attributes.GetNamedItem("primo_strato_verticale") != null) this.primo_strato_verticale = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("primo_strato_verticale").Value);

                
                if (xNode.Attributes.GetNamedItem("giunz_pannelli_opt") != null) this.giunz_pannelli_opt = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("giunz_pannelli_opt").Value);
                if (xNode.Attributes.GetNamedItem("giunz_pannelli_in_fin") != null) this.giunz_pannelli_in_fin = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("giunz_pannelli_in_fin").Value);

                if (xNode.Attributes.GetNamedItem("strati") != null) 
                {
                    string str_arr = xNode.Attributes.GetNamedItem("strati").Value;
                    // The list is replaced only when the attribute exists, and entries that come
                    // back as 0 or less are dropped.
                    double[] arr = clFunctionsGen.Array_db_from_str(str_arr, new char[] { '|' }, false);
                    this.strati = new List<double>();
                    for (int j = 0; j < arr.Length; j++)
                    {
                        if (arr[j] > 0) this.strati.Add(arr[j]);
                    }
                }
                if (xNode.Attributes.GetNamedItem("tavola_h") != null) this.tavola_h = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("tavola_h").Value);
                
               
                // Tratti are appended without clearing ListTratti, so reading into an instance
                // that already holds tratti keeps the old ones ahead of the new ones.
                foreach (System.Xml.XmlNode xnItem in xNode.SelectNodes("tratti/tratto"))
                {
                    if (xnItem.Attributes.GetNamedItem("data") != null)
                    {
                        string data = xnItem.Attributes.GetNamedItem("data").Value;
                        double[] arr2 = clFunctionsGen.Array_db_from_str(data, new char[] { '|' }, false);
                        this.ListTratti.Add(arr2);
                    }
                }

             

                XmlNode xnTmp;
                // Each connection reads into its existing object, so attributes missing from its
                // element keep the preset value, and a missing element leaves that connection
                // unchanged.
                xnTmp = xNode.SelectSingleNode("connscorr_dir_ca");
                if (xnTmp != null) this.connscorr_dir_ca.xml_read(xnTmp);
                xnTmp = xNode.SelectSingleNode("connscorr_parete_parete");
                if (xnTmp != null) this.connscorr_parete_parete.xml_read(xnTmp);

                xnTmp = xNode.SelectSingleNode("connscorr_solaio_parete");
                if (xnTmp != null) this.connscorr_solaio_parete.xml_read(xnTmp);
                xnTmp = xNode.SelectSingleNode("connscorr_parete_solaio");
                if (xnTmp != null) this.connscorr_parete_solaio.xml_read(xnTmp);

                xnTmp = xNode.SelectSingleNode("connscorr_radice_ca");
                if (xnTmp != null) this.connscorr_radice_ca.xml_read(xnTmp);
                xnTmp = xNode.SelectSingleNode("connscorr_parete_radice");
                if (xnTmp != null) this.connscorr_parete_radice.xml_read(xnTmp);

                xnTmp = xNode.SelectSingleNode("connscorr_cordolo_parete");
                if (xnTmp != null) this.connscorr_cordolo_parete.xml_read(xnTmp);
                xnTmp = xNode.SelectSingleNode("connscorr_alustart");
                if (xnTmp != null) this.connscorr_alustart.xml_read(xnTmp);

                // This is assigned whether or not the element exists, so a node without
                // EXTRA_DATA_XLAM clears any extra data held before.
                this.xExtraData = xNode.SelectSingleNode("EXTRA_DATA_XLAM");

            }
            catch
            {
            }

        }
        /// <summary>
        /// Uses the same short attribute names that xml_read expects (sez_v, sez_vq, isez_v) and
        /// appends child elements, so xNode must be an XmlElement inside a document. Calling it
        /// twice on one node appends the tratti and connection elements a second time.
        /// </summary>
        public void xml_write(System.Xml.XmlNode xNode)
        {
            if (xNode == null) return;
            ((System.Xml.XmlElement)xNode).SetAttribute("descrizione", this.descrizione);
            ((System.Xml.XmlElement)xNode).SetAttribute("sez_num", this.sez_num);
            ((System.Xml.XmlElement)xNode).SetAttribute("sez_v", this.sez_verifica);
            ((System.Xml.XmlElement)xNode).SetAttribute("sez_vq", this.quota_verifica.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("isez_v", this.isez_verifica.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("legno_classe", this.legno_classe);
            ((System.Xml.XmlElement)xNode).SetAttribute("numero", this.numero.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("primo_strato_verticale", this.primo_strato_verticale.ToString());
            // Layers are joined with '|', the separator that xml_read splits on.
            string str_arr = clFunctionsGen.Array_to_string(this.strati.ToArray(), "db", "|", 1);
            ((System.Xml.XmlElement)xNode).SetAttribute("strati", str_arr);
            ((System.Xml.XmlElement)xNode).SetAttribute("tavola_h", this.tavola_h.ToString());
            
            ((System.Xml.XmlElement)xNode).SetAttribute("giunz_pannelli_opt", this.giunz_pannelli_opt.ToString());
            ((System.Xml.XmlElement)xNode).SetAttribute("giunz_pannelli_in_fin", this.giunz_pannelli_in_fin.ToString());
            
            // All tratto elements go under a single tratti element, which matches the
            // "tratti/tratto" path that xml_read selects.
            XmlNode xTratti = xNode.OwnerDocument.CreateElement("tratti");
            xNode.AppendChild(xTratti);

            foreach (double[] d in this.ListTratti)
            {
                XmlNode xItem = xNode.OwnerDocument.CreateElement("tratto");
                xTratti.AppendChild(xItem);
                str_arr = clFunctionsGen.Array_to_string(d, "db", "|", 1);
                ((System.Xml.XmlElement)xItem).SetAttribute("data", str_arr);
            }

            XmlNode xConnScorr;

            // The child order differs from xml_read, but that method finds each connection by
            // element name, so the order does not matter.
            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_dir_ca");
            connscorr_dir_ca.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_parete_parete");
            connscorr_parete_parete.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_parete_radice");
            connscorr_parete_radice.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_parete_solaio");
            connscorr_parete_solaio.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_solaio_parete");
            connscorr_solaio_parete.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_radice_ca");
            connscorr_radice_ca.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_cordolo_parete");
            connscorr_cordolo_parete.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            xConnScorr = xNode.OwnerDocument.CreateElement("connscorr_alustart");
            connscorr_alustart.xml_write(xConnScorr);
            xNode.AppendChild(xConnScorr);

            if (this.xExtraData != null)
            {
                // The element is rebuilt in this document from the stored node's name and inner
                // XML rather than appending the stored node, which may belong to the document it
                // was read from. Attributes on the stored node itself are not carried over.
                xConnScorr = xNode.OwnerDocument.CreateElement(xExtraData.Name);
                xConnScorr.InnerXml = this.xExtraData.InnerXml;
                xNode.AppendChild(xConnScorr);
            }

        }
    }
}
