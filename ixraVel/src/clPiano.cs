/*
 * Holds the data of one storey of a frame structure: plan sizes, heights, loads and masses, storey
 * shears and torsional moments per direction, eccentricities, wind actions and a 4 by 4 table of
 * peak displacements. Teta combines the shears in Ts, column 2 of spost_max, Peso_tot and
 * h_interpiano into a stability coefficient and returns it together with the values that govern
 * it. xml_write flattens part of these fields into the attributes of a new "piano" element. It
 * joins arrays with '|', and for spost_max it puts '|' between rows and '-' between values.
 * xml_read parses the same attributes back, each in its own try block so that a bad value only
 * affects its own field. It gathers the problems as messages in the returned list, and it skips a
 * few fields silently.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Piano di una struttura a sforzo centrato (telaio in membrature concentrate) - SismaWin
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////
    [Serializable]
    public class clPiano
    {

        /// <summary>
        /// Storey number and the only input of piantaDXF_label, so numero 3 gives
        /// "piantaDXF_piano-3". It is written as the "numero" attribute and read back as an int.
        /// </summary>
        public int numero;
        /// <summary>
        /// Saved and restored verbatim under "descrizione". xml_read copies the attribute text with
        /// no conversion or trimming.
        /// </summary>
        public string descrizione = "";
        /// <summary>
        /// Holds path text only. Nothing here opens or checks the file, and xml_read copies
        /// whatever string the attribute holds.
        /// </summary>
        public string file_pianta_dxf = "";
        /// <summary>
        /// The label is derived only from numero. The setter discards the value, so assignments,
        /// for example from a binder or serializer, never change it.
        /// </summary>
        public string piantaDXF_label
        {
            // The label is rebuilt on every get, so it follows any later change to numero. A
            // negative number gives a double dash: -1 gives "piantaDXF_piano--1".
            get { return "piantaDXF_piano-" + numero.ToString(); }
            set { ; }
        }
        /// <summary>
        /// The inline note lists 0, 1 and 2 as the types. The class itself does not check that the
        /// value stays in that range.
        /// </summary>
        public int tipo; //0 capannone 1 telaio 2 telaio a scacchiera  //senza mensole
        /// <summary>
        /// Peso Proprio dei Differenti Elementi Strutturali, dimensioni planimetriche massime (Le e D)
        /// </summary>
        public double pianta_max_Le_X;
        /// <summary>
        /// This field and the two D fields work like pianta_max_Le_X: each is saved under an
        /// attribute name equal to its field name. A parse failure on any of the four reports "dati
        /// della struttura" rather than "dati del piano".
        /// </summary>
        public double pianta_max_Le_Y;
        public double pianta_max_D_X;
        public double pianta_max_D_Y;
        /// <summary>
        /// h_fond and h_campagna are saved and read under their own names. Nothing in this class
        /// uses them in a calculation.
        /// </summary>
        public double h_fond;
        public double h_campagna;
        /// <summary>
        /// Divisor of Q in Teta. If h_interpiano is 0, double division gives infinity, or NaN when
        /// the numerator is also 0, and no exception is raised. Example: MAX 0.005, mi 4 and
        /// Peso_tot 2000 give 0.1333 with 300 here, and 0.2667 with 150.
        /// </summary>
        public double h_interpiano;
        /// <summary>
        /// Saved under the short attribute name "q_pav", not under the field name. If that name
        /// changes, xml_write and xml_read must change together.
        /// </summary>
        public double quota_pavimento;
        /// <summary>
        /// Saved and read as "dz_solai". A parse failure on read is swallowed with no message.
        /// </summary>
        public double dz_solai;
        /// <summary>
        /// sismico and optMecc default to 1 and are not reset by xml_read when their attributes are
        /// missing. Older files without these attributes therefore load with 1.
        /// </summary>
        public int sismico = 1;
        /// <summary>
        /// Defaults to 1. Unlike sismico, an unreadable value adds a message, and it is the only
        /// scalar whose message says "dati di calcolo".
        /// </summary>
        public int classe_servizio = 1;
        /// <summary>
        /// Fixed-size arrays: xml_read replaces only those it reads, and only when the read length
        /// matches (2 or 4). A shorter or longer array would otherwise break the index loops, such
        /// as the 0..3 loop in Teta.
        /// </summary>
        public double[] Klat_max_ingX = new double[2];
        /// <summary>
        /// Neither Klat array appears in xml_write or xml_read, and the same holds for the fields
        /// from Klat_x through Ip_sld, so these values exist only in memory.
        /// </summary>
        public double[] Klat_max_ingY = new double[2];
        /// <summary>
        /// Lateral and rotational stiffness values per direction and for the sld case. They are not
        /// saved, so after loading into a new object they are 0.
        /// </summary>
        public double Klat_x;
        public double Klat_y;
        public double Klat_x_sld;
        public double Klat_y_sld;
        public double Krot;
        public double Krot_sld;
        public double Ip;
        public double Ip_sld;
        /// <summary>
        /// Pk, Pg, Pgeom and Pk_sld are two-element arrays kept only in memory. Of this group, only
        /// the _espl variants Pk_espl and Pg_espl are saved.
        /// </summary>
        public double[] Pk = new double[2];
        public double[] Pg = new double[2];
        public double[] Pgeom = new double[2];
        /// <summary>
        /// Saved and read as "massa_sismica". massa_sismica_espl is a separate saved value.
        /// </summary>
        public double massa_sismica;
        /// <summary>
        /// Peso is saved, but Peso_tot, declared below, is not.
        /// </summary>
        public double Peso;
        public double[] Pk_sld = new double[2];
        /// <summary>
        /// Multiplies Q in Teta. It is not among the saved attributes, so on an object filled only
        /// by xml_read it stays 0, and Teta then returns Q = 0 whatever the displacements.
        /// </summary>
        public double Peso_tot;
        /// <summary>
        /// Eight counters kept only in memory. xml_read never resizes or fills this array.
        /// </summary>
        public int[] numero_elementi = new int[8];
        /// <summary>
        /// Four shear values indexed 0 to 3. Teta skips entries that are 0 or negative. Saved as
        /// "Ts" and accepted on read only when there are exactly four values.
        /// </summary>
        public double[] Ts = new double[4];
        /// <summary>
        /// TsY, TsY_sup and TsY_piano are not saved, unlike their Ts counterparts, so a freshly
        /// loaded object has zeros in them.
        /// </summary>
        public double[] TsY = new double[4];
        /// <summary>
        /// MtsX and MtsY are saved as "MtsX" and "MtsY". Like Ts, each must read back with four
        /// values.
        /// </summary>
        public double[] MtsX = new double[4];
        public double[] MtsY = new double[4];
        /// <summary>
        /// The four eccentricity pairs below each hold two values. Each is replaced on read only
        /// when its attribute splits into exactly two parts, as "0.1|0.2" does.
        /// </summary>
        public double[] ecc_GK = new double[2];
        public double[] ecc_GK_add = new double[2];
        public double[] ecc_GK_tot = new double[2];
        public double[] ecc_GK_piano = new double[2];
        /// <summary>
        /// Ts_sup and Ts_piano are saved under their own names and need four values on read.
        /// </summary>
        public double[] Ts_sup = new double[4];
        public double[] Ts_piano = new double[4];
        public double[] TsY_sup = new double[4];
        public double[] TsY_piano = new double[4];
        /// <summary>
        /// The four MtsX/MtsY _sup and _piano arrays are each saved under their own field name and
        /// need four values on read.
        /// </summary>
        public double[] MtsX_sup = new double[4];
        public double[] MtsY_sup = new double[4];
        public double[] MtsX_piano = new double[4];
        public double[] MtsY_piano = new double[4];
        /// <summary>
        /// The accidental moment arrays are saved under the short names "MtsXap" and "MtsYap", so
        /// their attribute names do not match the fields.
        /// </summary>
        public double[] MtsX_acc_piano = new double[4];
        public double[] MtsY_acc_piano = new double[4];
        /// <summary>
        /// Integer options saved under their own names. A parse failure on either adds a message
        /// and leaves the old value.
        /// </summary>
        public int Ts_espl_opt;
        public int Ts_espl_tipo;
        /// <summary>
        /// Four values each, saved as "Tsx_espl" and "Tsy_espl". A length error on either gives the
        /// same "Ts espl" message, so the message does not say which of the two failed.
        /// </summary>
        public double[] Tsx_espl = new double[4];
        public double[] Tsy_espl = new double[4];
        /// <summary>
        /// The explicit 0 is the same value a double field would get by default.
        /// </summary>
        public double massa_sismica_espl = 0;
        /// <summary>
        /// Two values each. They are read back only when the length is exactly 2.
        /// </summary>
        public double[] Pk_espl = new double[2];
        public double[] Pg_espl = new double[2];
        /// <summary>
        /// Saved as "Pgk_opt". Unlike optMecc, a bad value here is reported.
        /// </summary>
        public int Pgk_opt;
        /// <summary>
        /// Defaults to 1. A value that cannot be parsed is dropped with no message, so the field
        /// keeps 1 or whatever value it held before.
        /// </summary>
        public int optMecc = 1;
        /// <summary>
        /// Saved and read under the short name "smaxd0".
        /// </summary>
        public double spostam_max_dir0;
        /// <summary>
        /// The wind arrays start as null and are never sized here. xml_read assigns whatever length
        /// the attribute holds, with no length check.
        /// </summary>
        public double[] vento_Tx;
        /// <summary>
        /// vento_Ty, vento_eccTx and vento_eccTy follow the same rules as vento_Tx: null until read
        /// or assigned, and any length accepted on read.
        /// </summary>
        public double[] vento_Ty;
        public double[] vento_eccTx;
        public double[] vento_eccTy;
        /// <summary>
        /// Storey stability coefficient. Picks, among the four directions i with Ts[i] &gt; 0, the
        /// one with the largest |spost_max[i,2] / Ts[i]|, then returns { Q, Ts of that direction,
        /// displacement times mi, raw displacement }. Example: Ts = {100, 0, 0, 0}, spost_max[0,2]
        /// = 0.5, mi = 4, Peso_tot = 2000, h_interpiano = 300 gives MAX = 0.005 and Q = 0.005 * 4 *
        /// 2000 / 300 = 0.1333.
        /// </summary>
        public double[] Teta(double mi)
        {
            // MAX starts at zero, so if no Ts[i] is positive, or every displacement is zero, the
            // loop selects nothing and the result is { 0, 0, 0, 0 }.
            double MAX = 0;
            // _Ts and _spost record the shear and the signed displacement of the direction that
            // last raised MAX. They stay 0 when no direction qualifies.
            double _Ts = 0;
            double _spost = 0;
            // cerco il rapporto spostamento Teta (spostamenti orizzontali)
            for (int i = 0; i < 4; i++)
            {
                // Only strictly positive shears are used. This guard is what keeps the ratio below
                // from dividing by zero. A direction with a negative shear is skipped, even if its
                // displacement is large.
                if (Ts[i] > 0)
                {
                    // Only column 2 of spost_max is read here. The other columns of the row do not
                    // affect Q.
                    if ( Math.Abs(spost_max[i, 2] / Ts[i]) > MAX)
                    {
                        // The comparison is strict, so on a tie the first direction reached keeps
                        // the selection.
                        MAX = Math.Abs(spost_max[i, 2] / Ts[i]);
                        // The signed value is kept rather than the absolute one, so elements [2]
                        // and [3] of the result can be negative while MAX cannot. Example: Ts[1] =
                        // 200 and spost_max[1,2] = -0.6 give MAX 0.003 and _spost -0.6.
                        _spost = spost_max[i, 2];
                        // Always positive here, because of the Ts[i] > 0 guard above.
                        _Ts = Ts[i];
                    }
                }
            }

            //calcolo del teta
            double Q = MAX * mi *Peso_tot/ h_interpiano;

            // The order of the elements is what callers read: [0] Q, [1] the governing shear, [2]
            // the displacement scaled by mi, [3] the unscaled displacement. Keep this order if the
            // method is changed.
            double[] teta = { Q, _Ts, _spost * mi, _spost };
            // A new array is built on each call. With the summary example the result is { 0.1333,
            // 100, 2.0, 0.5 }, where 0.5 times mi 4 gives the 2.0 in [2]. MAX is never negative,
            // so the sign of Q follows mi * Peso_tot / h_interpiano. With mi = 0, [0] and [2] are
            // 0 but [3] still holds the raw displacement.
            return teta;
        }

        /// <summary>
        /// These displacement lists are neither written to nor read from the XML node, so they are
        /// not kept in the project file.
        /// </summary>
        public List<double[]> Spostamenti_condizioni = new List<double[]>();
        /// <summary>
        /// Same kind of list as Spostamenti_condizioni, with each entry a double array. Nothing in
        /// this class fills, reads or clears either list.
        /// </summary>
        public List<double[]> Spostamenti_combinazioni = new List<double[]>();
        /// <summary>
        /// Written as an int under "solaio_tipo" and read back in the last section of xml_read,
        /// which takes any parsed integer without a range check.
        /// </summary>
        public int solaio_tipo = -1; // parallel beam (legno)
        /// <summary>
        /// Defaults of 600 are used when a file has no floor attributes. xml_read leaves these
        /// values untouched if the attribute is absent or cannot be parsed.
        /// </summary>
        public double solaio_auto_sbalzo = 600; //600 cm come orditura e 60 cm di sbalzo totale
        /// <summary>
        /// Paired with solaio_auto_sbalzo. Both are written with ToString() and are among the last
        /// values read by xml_read.
        /// </summary>
        public double solaio_auto_gronda = 600; 
        
        /// <summary>
        /// Written rounded to three decimals, so a save and reload can change it: 12.34567 is saved
        /// as 12.346, and that is what xml_read restores.
        /// </summary>
        public double Atot_solai;
        /// <summary>
        /// spostamenti di ogni "elemento" dovuto all'azione esterna concordante con il piano xy -> 0x - 1y - 2xy    
        ///spostamenti di combinazioni SLU e SLV
        /// strutturali, portati con i rispettivi segni; si considera l'azione toesale anche con il segno tutto sbagliato
        /// x y xy
        /// </summary>
        public double[,] spost_max = new double[4, 4];

        /// <summary>
        /// crea un nodo xml di scrittura dati gia' deinito gli altri nodi del progetto
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // CreateElement only makes a node owned by xDoc, and this method never appends it. The
            // element appears in the document only once the caller inserts the returned node. xDoc
            // is passed by ref but never reassigned here.
            XmlNode xN;
            // Holds the serialized spost_max text that is stored in the "spost_max" attribute.
            string app = "";
            // Numbers are written with plain ToString(), which uses the current culture. Reading
            // them back goes through the clFunctionsGen converters, so a change to either side
            // must stay consistent with the other.
            xN = xDoc.CreateElement("piano");

            ((XmlElement)xN).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xN).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xN).SetAttribute("file_pianta_dxf", this.file_pianta_dxf);

            ((XmlElement)xN).SetAttribute("tipo", this.tipo.ToString());

            ((XmlElement)xN).SetAttribute("sismico", this.sismico.ToString());
            ((XmlElement)xN).SetAttribute("classe_servizio", this.classe_servizio.ToString());
            ((XmlElement)xN).SetAttribute("h_fond", this.h_fond.ToString());
            ((XmlElement)xN).SetAttribute("h_campagna", this.h_campagna.ToString());
            ((XmlElement)xN).SetAttribute("h_interpiano", this.h_interpiano.ToString());
            ((XmlElement)xN).SetAttribute("massa_sismica", this.massa_sismica.ToString());
            ((XmlElement)xN).SetAttribute("Peso", this.Peso.ToString());

            ((XmlElement)xN).SetAttribute("Ts", clFunctionsGen.Array_to_string(this.Ts, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsX", clFunctionsGen.Array_to_string(this.MtsX, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsY", clFunctionsGen.Array_to_string(this.MtsY, "double", "|"));

            ((XmlElement)xN).SetAttribute("ecc_GK", clFunctionsGen.Array_to_string(this.ecc_GK, "double", "|"));
            ((XmlElement)xN).SetAttribute("ecc_GK_add", clFunctionsGen.Array_to_string(this.ecc_GK_add, "double", "|"));

            ((XmlElement)xN).SetAttribute("Ts_sup", clFunctionsGen.Array_to_string(this.Ts_sup, "double", "|"));
            ((XmlElement)xN).SetAttribute("ecc_GK_tot", clFunctionsGen.Array_to_string(this.ecc_GK_tot, "double", "|"));
            ((XmlElement)xN).SetAttribute("ecc_GK_piano", clFunctionsGen.Array_to_string(this.ecc_GK_piano, "double", "|"));
            ((XmlElement)xN).SetAttribute("Ts_piano", clFunctionsGen.Array_to_string(this.Ts_piano, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsX_sup", clFunctionsGen.Array_to_string(this.MtsX_sup, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsY_sup", clFunctionsGen.Array_to_string(this.MtsY_sup, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsX_piano", clFunctionsGen.Array_to_string(this.MtsX_piano, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsY_piano", clFunctionsGen.Array_to_string(this.MtsY_piano, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsXap", clFunctionsGen.Array_to_string(this.MtsX_acc_piano, "double", "|"));
            ((XmlElement)xN).SetAttribute("MtsYap", clFunctionsGen.Array_to_string(this.MtsY_acc_piano, "double", "|"));
            ((XmlElement)xN).SetAttribute("Tsx_espl", clFunctionsGen.Array_to_string(this.Tsx_espl, "double", "|"));
            ((XmlElement)xN).SetAttribute("Tsy_espl", clFunctionsGen.Array_to_string(this.Tsy_espl, "double", "|"));
            ((XmlElement)xN).SetAttribute("massa_sismica_espl", this.massa_sismica_espl.ToString());
            ((XmlElement)xN).SetAttribute("Ts_espl_opt", this.Ts_espl_opt.ToString());
            ((XmlElement)xN).SetAttribute("Ts_espl_tipo", this.Ts_espl_tipo.ToString());
            ((XmlElement)xN).SetAttribute("Pg_espl", clFunctionsGen.Array_to_string(this.Pg_espl, "double", "|"));
            ((XmlElement)xN).SetAttribute("Pk_espl", clFunctionsGen.Array_to_string(this.Pk_espl, "double", "|"));
            ((XmlElement)xN).SetAttribute("Pgk_opt", this.Pgk_opt.ToString());
            ((XmlElement)xN).SetAttribute("optMecc", this.optMecc.ToString());
            // scrivo spostamenti piano orizzontalmeni
            ((XmlElement)xN).SetAttribute("smaxd0", this.spostam_max_dir0.ToString());
            // The value computed here is overwritten before it is used. The attribute stored under
            // "spost_max" is the one built further down.
            app = clFunctionsGen.Array_to_string_2(spost_max, "db", "|", "-");
            ((XmlElement)xN).SetAttribute("pianta_max_Le_X", this.pianta_max_Le_X.ToString());
            ((XmlElement)xN).SetAttribute("pianta_max_Le_Y", this.pianta_max_Le_Y.ToString());
            ((XmlElement)xN).SetAttribute("pianta_max_D_X", this.pianta_max_D_X.ToString());
            ((XmlElement)xN).SetAttribute("pianta_max_D_Y", this.pianta_max_D_Y.ToString());

            ((XmlElement)xN).SetAttribute("vento_Tx", clFunctionsGen.Array_to_string(this.vento_Tx, "double", "|"));
            ((XmlElement)xN).SetAttribute("vento_Ty", clFunctionsGen.Array_to_string(this.vento_Ty, "double", "|"));

            ((XmlElement)xN).SetAttribute("vento_eccTx", clFunctionsGen.Array_to_string(this.vento_eccTx, "double", "|"));
            ((XmlElement)xN).SetAttribute("vento_eccTy", clFunctionsGen.Array_to_string(this.vento_eccTy, "double", "|"));
            ((XmlElement)xN).SetAttribute("q_pav", this.quota_pavimento.ToString());
            ((XmlElement)xN).SetAttribute("dz_solai", this.dz_solai.ToString());



            ((XmlElement)xN).SetAttribute("Atot_solai", Math.Round(this.Atot_solai, 3).ToString());

            // Written with '|' between rows and '-' between values, as xml_read parses
            // "spost_max". If they do not match, the read fails or the size check
            // falls back to a zeroed 4 by 4 array.
            app = clFunctionsGen.Array_to_string_2(spost_max, "db", "|", "-");
            ((XmlElement)xN).SetAttribute("spost_max", app);
                                  

            ((XmlElement)xN).SetAttribute("solaio_tipo", this.solaio_tipo.ToString());
            ((XmlElement)xN).SetAttribute("solaio_auto_sbalzo", this.solaio_auto_sbalzo.ToString());
            ((XmlElement)xN).SetAttribute("solaio_auto_gronda", this.solaio_auto_gronda.ToString());
            // The node carries only the attributes set above. Klat_*, Krot, Ip, Pk, Pg, Pgeom,
            // Pk_sld, Peso_tot, numero_elementi, the TsY arrays and the two displacement lists are
            // not included, so a save and reload does not keep them.
            return xN;
        }

        /// <summary>
        /// Legge un nodo XML definendo i valori del piano - restituisce una lista di errori
        /// </summary>
        /// <param name="xN"></param>
        public List<string> xml_read(XmlNode xN)
        {
            // xN must be an element. XmlNode.Attributes is null for other node types, and each
            // attribute test below reads it outside any try, so a NullReferenceException would
            // reach the caller.
            List<string> errori = new List<string>();
            // Reused for the raw text of each array attribute. No value carries over from one
            // block to the next.
            string app = "";
            // The order of the blocks does not matter: each one sets only its own field.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    // func_converti_string_to_int does the parsing. Any exception it raises
                    // becomes a message, and numero keeps its earlier value.
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    // Most blocks use this same text with ex.Message appended, so the list alone
                    // does not tell which attribute failed unless the exception text does.
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {

                try
                {
                    // A plain copy: an empty attribute gives an empty description rather than
                    // keeping the old one.
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("file_pianta_dxf") != null)
            {

                try
                {
                    // Copied the same way, with no check that the path exists.
                    this.file_pianta_dxf = xN.Attributes.GetNamedItem("file_pianta_dxf").Value;
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("sismico") != null)
            {
                try
                {
                    // Parsed like tipo, but the catch below drops the error.
                    this.sismico = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sismico").Value);
                }
                catch (Exception)
                {
                    // A malformed sismico value is ignored without an error, so the previous
                    // value, 1 by default, is kept.
                    ;
                }
            }
            if (xN.Attributes.GetNamedItem("classe_servizio") != null)
            {
                try
                {
                    this.classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_servizio").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + ex.Message);

                }
            }

            if (xN.Attributes.GetNamedItem("h_campagna") != null)
            {
                try
                {
                    // h_campagna and h_fond use func_converti_string_to_db, the double counterpart
                    // of the int converter. A failure adds the common message.
                    this.h_campagna = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h_campagna").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("h_fond") != null)
            {
                try
                {
                    this.h_fond = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h_fond").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("h_interpiano") != null)
            {
                try
                {
                    // Zero or negative values are accepted as they are. A stored 0 becomes the
                    // divisor in Teta.
                    this.h_interpiano = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h_interpiano").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("q_pav") != null)
            {
                try
                {
                    // The "q_pav" attribute fills quota_pavimento.
                    this.quota_pavimento = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q_pav").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("dz_solai") != null)
            {
                try
                {
                    // Unlike h_interpiano, a parse failure here is swallowed below, so dz_solai
                    // keeps its earlier value and no message is added.
                    this.dz_solai = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dz_solai").Value);
                }
                catch (Exception)
                {
                    ;
                }
            }


            if (xN.Attributes.GetNamedItem("Atot_solai") != null)
            {
                try
                {
                    // Restores the three-decimal value written by xml_write, not the unrounded one
                    // held before saving.
                    this.Atot_solai = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Atot_solai").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Peso") != null)
            {
                try
                {
                    // Only Peso is read here. Peso_tot has no attribute.
                    this.Peso = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Peso").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("massa_sismica_espl") != null)
            {
                try
                {
                    // massa_sismica_espl, Ts_espl_opt and Ts_espl_tipo are read one after another.
                    // A failure on any of them adds the common message.
                    this.massa_sismica_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("massa_sismica_espl").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Ts_espl_opt") != null)
            {
                try
                {
                    // Parsed as an int with no range check.
                    this.Ts_espl_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Ts_espl_opt").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Ts_espl_tipo") != null)
            {
                try
                {
                    this.Ts_espl_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Ts_espl_tipo").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("massa_sismica") != null)
            {
                try
                {
                    this.massa_sismica = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("massa_sismica").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("pianta_max_Le_X") != null)
            {

                try
                {
                    // The four plan-size blocks use the "dati della struttura" wording in their
                    // messages.
                    this.pianta_max_Le_X = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("pianta_max_Le_X").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("pianta_max_Le_Y") != null)
            {

                try
                {
                    this.pianta_max_Le_Y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("pianta_max_Le_Y").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("pianta_max_D_X") != null)
            {

                try
                {
                    this.pianta_max_D_X = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("pianta_max_D_X").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("pianta_max_D_Y") != null)
            {

                try
                {
                    this.pianta_max_D_Y = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("pianta_max_D_Y").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati della struttura.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("Ts") != null)
            {
                try
                {
                    // The raw text is kept in app only to pass it to the splitter on the next
                    // line.
                    app = xN.Attributes.GetNamedItem("Ts").Value;
                    // Splits on '|', the same separator xml_write passes to Array_to_string.
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // An array is replaced only if its length matches the fixed size. On a
                    // mismatch the old array stays in place and an error is added.
                    if (app_2.Length == 4)
                    {
                        // The parsed array itself becomes the field, replacing the old instance
                        // rather than copying values into it.
                        this.Ts = app_2;
                    }
                    else
                    {
                        // Length errors carry no exception text, only the field name. For example,
                        // "1|2|3" gives three values, ends up here, and Ts keeps its earlier four.
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura Ts");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsX") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsX").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // Same length rule as Ts: exactly four values.
                    if (app_2.Length == 4)
                    {
                        this.MtsX = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsX");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsY") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsY").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.MtsY = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsY");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("ecc_GK") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("ecc_GK").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // Eccentricity arrays need exactly two values.
                    if (app_2.Length == 2)
                    {
                        this.ecc_GK = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura ecc_GK");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("ecc_GK_add") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("ecc_GK_add").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 2)
                    {
                        this.ecc_GK_add = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura ecc_GK_add");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("ecc_GK_tot") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("ecc_GK_tot").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 2)
                    {
                        this.ecc_GK_tot = app_2;
                    }
                    else
                    {
                        // The message names ecc_GK_add even though ecc_GK_tot is the value being
                        // read. Keep this in mind when matching a message to its attribute.
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura ecc_GK_add");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("ecc_GK_piano") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("ecc_GK_piano").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 2)
                    {
                        this.ecc_GK_piano = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura ecc_GK_piano");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Ts_piano") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("Ts_piano").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // Ts_piano also needs four values.
                    if (app_2.Length == 4)
                    {
                        this.Ts_piano = app_2;
                    }
                    else
                    {
                        // This message also names ecc_GK_add, though the value being read is
                        // Ts_piano.
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura ecc_GK_add");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Ts_sup") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("Ts_sup").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.Ts_sup = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura Ts_sup");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("Tsx_espl") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("Tsx_espl").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // Tsx_espl and Tsy_espl need four values each.
                    if (app_2.Length == 4)
                    {
                        this.Tsx_espl = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura Ts espl");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Tsy_espl") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("Tsy_espl").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.Tsy_espl = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura Ts espl");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Pg_espl") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("Pg_espl").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // Pg_espl and Pk_espl need exactly two values.
                    if (app_2.Length == 2)
                    {
                        this.Pg_espl = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura Pg_espl");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Pk_espl") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("Pk_espl").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 2)
                    {
                        this.Pk_espl = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura Pk_espl");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Pgk_opt") != null)
            {
                try
                {
                    this.Pgk_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Pgk_opt").Value);
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("optMecc") != null)
            {
                try
                {
                    // A parse failure is swallowed by the catch below, as with sismico.
                    this.optMecc = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("optMecc").Value);
                }
                catch (Exception)
                {
                    ;
                }
            }
            if (xN.Attributes.GetNamedItem("MtsX_sup") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsX_sup").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.MtsX_sup = app_2;
                    }
                    else
                    {
                        // This message also names ecc_GK_add, though the value being read is
                        // MtsX_sup.
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura ecc_GK_add");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsY_sup") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsY_sup").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.MtsY_sup = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsY_sup");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsX_piano") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsX_piano").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // The _piano moment arrays need four values each, like the _sup ones.
                    if (app_2.Length == 4)
                    {
                        this.MtsX_piano = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsX_piano");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsY_piano") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsY_piano").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.MtsY_piano = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsY_piano");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsXap") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsXap").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        // The "MtsXap" attribute fills MtsX_acc_piano, and "MtsYap" below fills
                        // MtsY_acc_piano.
                        this.MtsX_acc_piano = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsX_acc_piano");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("MtsYap") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("MtsYap").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    if (app_2.Length == 4)
                    {
                        this.MtsY_acc_piano = app_2;
                    }
                    else
                    {
                        errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura MtsY_acc_piano");
                    }
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_Tx") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("vento_Tx").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // No length check here. The wind arrays take whatever number of values the
                    // attribute contains.
                    this.vento_Tx = app_2;
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_Ty") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("vento_Ty").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });

                    // Same rule as vento_Tx: the parsed array is taken at any length, even an
                    // empty one if the splitter returns one.
                    this.vento_Ty = app_2;
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("vento_eccTx") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("vento_eccTx").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });
                    // Assigned directly, with no length check, like the other wind arrays.
                    this.vento_eccTx = app_2;
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("vento_eccTy") != null)
            {
                try
                {
                    app = xN.Attributes.GetNamedItem("vento_eccTy").Value;
                    double[] app_2 = clFunctionsGen.Array_db_from_str(app, new char[] { '|' });

                    this.vento_eccTy = app_2;
                }
                catch (Exception ex)
                {
                    errori.Add("Impossibile caricare correttamente i dati del piano.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            // Read under "smaxd0", the short name xml_write uses for spostam_max_dir0.
            if (xN.Attributes.GetNamedItem("smaxd0") != null)
            {
                try
                {
                    // A malformed value is ignored, and spostam_max_dir0 keeps its earlier value.
                    this.spostam_max_dir0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("smaxd0").Value);

                }
                catch (Exception)
                {

                }

            }
            // There is no null check on the attribute. If "spost_max" is missing, the exception is
            // swallowed and the existing array is kept.
            try
            {
                // Rows are split on '|' and values on '-', matching the separators passed to
                // Array_to_string_2 in xml_write.
                this.spost_max = clFunctionsGen.Array_db_from_str_2(xN.Attributes.GetNamedItem("spost_max").Value, new char[] { '|' }, new char[] { '-' }, true);
                // Any stored shape other than 4 by 4 is replaced by zeros, because Teta indexes
                // rows 0 to 3 and column 2.
                if (spost_max.GetLength(0) != 4 || spost_max.GetLength(1) != 4)
                {
                    // After such a reset, every displacement is 0, so Teta finds no ratio above 0
                    // and returns { 0, 0, 0, 0 } until new displacements are set.
                    spost_max = new double[4, 4];
                }
            }
            catch
            {
            }

            // The outer try adds nothing, since the inner catch already takes every exception. A
            // missing attribute leaves the default of -1.
            try
            {
                try
                {
                    // When the attribute is absent, GetNamedItem returns null and .Value throws.
                    // The catch below absorbs that, so the field keeps the value it held before
                    // the call.
                    solaio_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("solaio_tipo").Value);
                }
                catch (Exception)
                {
                   
                }

            }
            catch
            {
            }
            // A missing or invalid attribute leaves the default of 600.
            try
            {
                try
                {
                    // Same pattern as solaio_tipo: a missing attribute throws on .Value and is
                    // caught, and a number that parses is taken with no range check.
                    solaio_auto_sbalzo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("solaio_auto_sbalzo").Value);
                }
                catch (Exception)
                {
                   
                }

            }
            catch
            {
            }
            // A missing or invalid attribute leaves the default of 600.
            try
            {
                try
                {
                    // The last value read. Nothing after it depends on the fields read earlier.
                    solaio_auto_gronda = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("solaio_auto_gronda").Value);
                }
                catch (Exception)
                {
                   
                }

            }
            catch
            {
            }
            // An empty list means every attribute that was present and was checked was read.
            // Silently ignored fields are not reported here.
            return errori;
        }

    }


}
