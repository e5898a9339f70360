/*
 * Models one bracket made of a flange plate ("ala") and an angled web plate ("anima"): its
 * dimensions, its fastener choices, its characteristic resistances, and the XML used to store it
 * and to build a display tree. xml_read fills the public fields and finally forces the resistance
 * arrays to at least two entries per dimension. Imposta_connettori then derives flange fastener
 * and dowel data and mirrors it into the UI connector objects; on the self-drilling path it calls
 * spinotto_NF_imposta, which falls back to spinotti_autoforanti_imposta_default. Rk_calcola reads
 * or derives the resistances from those same fields; for ntipo 3 the beam-side lateral value stays
 * zero until calcola_Flat_F3 has set Flat_F3, and connector counts are whatever Imposta_connettori
 * last set. imposta_piastre turns the geometry into the two plates of a clBloccoPiastre, and
 * xml_write and xml_PG export the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
namespace ixraVel
{
    /// <summary>
    /// Every field is public and is read or changed in place by the methods below. For example,
    /// Rk_calcola can lower entries of Rk_arr and Imposta_connettori rewrites spinotto and
    /// connettore_ala, so results depend on which methods ran before and in what order.
    /// </summary>
    [Serializable]
    public class clStaffaAlu
    {
        #region campi e proprietà
        /// <summary>
        /// numero identificativo dell'intarglio nel database
        /// </summary>
        public int numero = 0;
        /// <summary>
        /// <list type="bullet">
        /// <item><term>0</term> <description>staffe con spinotti autoforanti</description></item>
        /// <item><term>1</term> <description>staffe con fori (Alumidi)</description></item>
        /// <item><term>2</term> <description>staffe con fori (Alumaxi)</description></item> /// 
        /// </list>
        /// </summary>
        public int con_fori = 0;
        /// <summary>
        /// interasse di chiodature per i fissaggi dell'ala
        /// </summary>
        public double dist_staffe = 0;
        /// <summary>
        /// campo per memorizzare il puntatore del dato su un database XML
        /// </summary>
        public System.Xml.XmlNode xArchivio = null;
        /// <summary>
        /// <list type="bullet">
        /// <item><term>-1</term> <description>non specificato</description></item>
        /// <item><term>0</term> <description>trave in massello</description></item>
        /// <item><term>1</term> <description>trave lamellare</description></item>
        /// </list>
        /// </summary>
        public int tipo_trave_portante = -1;
        /// <summary>
        /// Backing value for nome; while it is empty, the first read of nome stores a name built
        /// from numero.
        /// </summary>
        private string _nome = "";
        /// <summary>
        /// Backing value for sigla; while it is empty, the getter composes a code on every read
        /// instead of returning this value.
        /// </summary>
        private string _sigla = "";
        /// <summary>
        /// descrizione testuale dell'elemento: si consiglia di evitare caratteri speciali e non alfanumerici come il trattino basso
        /// </summary>
        public string descrizione = "";
        /// <summary>
        /// tipo di staffa
        /// </summary>
        public string tipo = "";
        /// <summary>
        /// spessore della staffa
        /// </summary>
        public double s = 0;
        /// <summary>
        /// altezza della staffa
        /// </summary>
        public double H = 0;
        /// <summary>
        /// ala orizzontale: larghezza[mm]
        /// </summary>
        public double La = 0;
        /// <summary>
        /// lunghezza anima [mm]
        /// </summary>
        public double Lb = 0;
        public double s_anima_fin = 0;
        public double s_ala = 0;
        /// <summary>
        /// larghezza minima trave secondaria[mm]
        /// </summary>
        public double Bnt_min = 0;
        /// <summary>
        /// altezza minima trave secondaria
        /// </summary>
        public double Ht_min = 0;
        /// <summary>
        /// larghezza minima trave (altezza travi inclinatein mm) verso cui si proietta
        /// </summary>
        public double b_trave_portata = 0;
        /// <summary>
        /// angolo dello smusso dell'anima
        /// </summary>
        public double smusso_alfa = 0;
        /// <summary>
        /// altezza dello smusso dell'anima
        /// </summary>
        public double smusso_h = 0;
        /// <summary>
        /// angolo dell'anima
        /// </summary>
        public double anima_alfa = 0;
        /// <summary>
        /// angolo fra fibre del giunto ala - trave portante
        /// </summary>
        public double alfa_fibre_portante = 0;

        /// <summary>
        /// angolo fra fibre ala secondaria e ala portata
        /// </summary>
        public double alfa_trave_portata = 0;
        /// <summary>
        /// Returns _sigla when it is set; otherwise it builds a code from the size keyword found in
        /// descrizione and from H and La. The keyword is inserted twice, once after the prefix and
        /// once at the end.
        /// </summary>
        public string sigla
        {
            get
            {
                string tipo_staffa = "";
                string s=_sigla;
                // ToLower makes the keyword match case-insensitive. The checks run in the order
                // mini, midi, maxi and a later match overwrites an earlier one, so a text holding
                // both "mini" and "maxi" yields "maxi". A null descrizione makes ToLower throw.
                if (descrizione.ToLower().Contains("mini")) { tipo_staffa = "mini"; }
                if (descrizione.ToLower().Contains("midi")) { tipo_staffa = "midi"; }
                if (descrizione.ToLower().Contains("maxi")) { tipo_staffa = "maxi"; }

                // Example with no keyword in descrizione, _sigla "", H 120 and La 60: "Alu" + "" +
                // "_H120" + "x60" + "x" gives "Alu_H120x60x". H and La print with double.ToString,
                // so a fractional size uses the current culture's decimal separator.
                if (_sigla == "") { s = "Alu" + tipo_staffa + "_H"+H.ToString()+"x"+La.ToString()+"x"+tipo_staffa.ToString(); }
                return s;
            }
            // Assigning an empty string brings back the composed code on the next read.
            set { _sigla = value; }
        }
        /// <summary>
        /// Returns 139 only for ntipo 2 and 86 for every other value, including ntipo 3 and
        /// negative values; the two ifs and the final return cover all integers.
        /// </summary>
        public double e_spinotto()
        {
            if (ntipo<2) { return 86; }
            if (ntipo == 2) { return 139; }
            return 86;
        }
        /// <summary>
        /// descrizione testuale dell'elemento: si consiglia di evitare caratteri speciali e non alfanumerici come il trattino basso
        /// </summary>
        /// 
        public string nome
        {
            get {
                // The generated name is stored in _nome on the first read, so a later change of
                // numero does not change nome unless nome is set back to "". Example: numero 7
                // gives "staffaAlu-7".
                if (_nome == "") { _nome = "staffaAlu-" + numero.ToString(); }
                return _nome;
            }
            set { _nome = value; }
        }
        /// <summary>
        /// blkname per layout 3d: identificativo nel db del progetto
        /// </summary>
        public string blkname3D
        {
            // All block names are rebuilt from numero on each read, and the empty setter discards
            // assignments. Example: numero 7 gives "blkstaffaAlu-7_3D".
            get { return "blkstaffaAlu-" + numero.ToString() + "_3D"; }
            set { }
        }
        /// <summary>
        /// blkname vista 2D fronte
        /// </summary>
        public string blkname_2D_front
        {
            // Same pattern with a different suffix; the five block names differ only by suffix, so
            // two brackets with equal numero share all block names.
            get { return "blkstaffaAlu-" + numero.ToString() + "_2Dfront"; }
            set { }
        }
        /// <summary>
        /// blkname vista 2D lato
        /// </summary>
        public string blkname_2D_lat
        {
            get { return "blkstaffaAlu-" + numero.ToString() + "_2Dlat"; }
            set { }
        }
        /// <summary>
        /// blkname vista 2D fronte quotata
        /// </summary>
        public string blkname_2D_front_quotato
        {
            // The dimensioned variants append _dim to the front and side suffixes.
            get { return "blkstaffaAlu-" + numero.ToString() + "_2Dfront_dim"; }
            set { }
        }
        /// <summary>
        /// blkname vista 2D lato quotata
        /// </summary>
        public string blkname_2D_lat_quotato
        {
            get { return "blkstaffaAlu-" + numero.ToString() + "_2Dlat_dim"; }
            set { }
        }

        /// <summary>
        /// Rk_calcola assigns ETA again at its start and may replace it depending on ntipo and
        /// archivio_id, so any value set here or elsewhere is overwritten by each calculation.
        /// </summary>
        public string ETA = "09/0361-2024";
        public int tv = 1;
        /// <summary>
        /// campo per assegnare una stringa di testo aggiuntiva per compilare i campi di testo del programma
        /// </summary>
        public string tag = "";
        /// <summary>
        /// <list type="bullet">
        ///  <item><term>1</term> <description>ok</description></item>
        /// <item><term>0</term> <description>le dimensioni dell'intaglio non rispettano le dimensioni minime</description></item>
        /// <item><term>-1</term> <description>non ancora verificato</description></item>
        /// </list>
        /// </summary>
        public int status_verifica_geometria = -1;
        /// <summary>
        /// Rk_calcola compares this value with 2. Below 2, the lateral and axial values for ntipo
        /// under 3 are taken from the H tables; from 2 up, the stored Rk_lat_alu, Rk_lat_beam and
        /// Fax_k are kept. xml_read sets 0 when the attribute is missing.
        /// </summary>
        public int release = 2;
        /// <summary>
        /// prescrizioni di installazione o di montaggio per l'utilizzo e impiego
        /// </summary>
        public string prescrizioni = "";
        /// <summary>
        /// layer autocad su cui salvare la piastra in fase di rendering
        /// </summary>
        public string layername = "kip_piastra";
        public string colorstring = "(69,117,122)";
        /// <summary>
        /// valore 0 o 1 per la presenza del layer in autocad
        /// </summary>
        public int esiste = 1;
        /// <summary>
        /// Label list indexed by chiodatura: 0 is partial and 1 is total nailing, which matches the
        /// column index of Rk_arr and the index of zulV_arr, connettore_ala_num and spinotto_num.
        /// </summary>
        public string[] chiodature = { "parziale", "totale" };
        /// <summary>
        /// Label list indexed by tipo_collegamento. Index 0, wood to wood, is resolved through
        /// Rk_arr and zulV_arr. Index 1, wood to concrete, is resolved through Rk_ca and zulV_ca,
        /// selected by ancorante_tipo.
        /// </summary>
        public string[] tipi_collegamento = { "legno-legno", "legno-c.a." };
        /// <summary>
        /// 0=alumini
        /// 1=alumidi
        /// 2=alumaxi
        /// </summary>
        public int ntipo = 1;
        /// <summary>
        /// numero di staffe sulle quali ripartitre le forze di progetto
        /// </summary>
        public int numero_staffe = 1;
        /// <summary>
        /// produttore
        /// </summary>
        public string produttore = "";
        /// <summary>
        /// codice del produttore per la richiesta di approvvigionamento
        /// </summary>
        public string produttore_codice = "";
        /// <summary>
        /// identificativo del database nel caso in cui questo elemento sia stato caricato da un archivio
        /// </summary>
        public string archivio_id = "";
        /// <summary>
        /// tipiologia di chiodatura: parziale o totale
        /// </summary>
        public int chiodatura = 0;
        /// <summary>
        /// Uses the values 0 or 1 from tipi_collegamento. Any other value matches neither branch,
        /// so Rk_calcola returns only the dowel cap (if one was computed) and zulV returns 0.
        /// </summary>
        public int tipo_collegamento = 0;
        /// <summary>
        /// Anchor descriptions that can be chosen; xml_write joins them with '|' and xml_read
        /// splits them on '|' again.
        /// </summary>
        public string[] tipi_ancoranti = new string[2];
        /// <summary>
        /// Flange fastener descriptions, indexed by connettore_ala.numero. Imposta_connettori
        /// clamps that index to the last entry and parses diameter and length from the text after
        /// the last 'Ø'.
        /// </summary>
        public string[] tipi_connettori_ala = new string[2];
        /// <summary>
        /// Web dowel descriptions, indexed through spinotto.numero, which the with-holes path of
        /// Imposta_connettori sets from con_fori.
        /// </summary>
        public string[] tipi_spinotti = new string[2];
        /// <summary>
        /// Minimum edge distances per nailing option, selected by chiodatura in zulV().
        /// </summary>
        public double[] zulV_arr = new double[2];
        /// <summary>
        /// Characteristic shear resistances: the row is connettore_ala.numero and the column is
        /// chiodatura. xml_read leaves the array at least 2 by 2. Bi_Alu_calcola_Rk refills all
        /// four cells with one value, and Rk_calcola can lower cells to the dowel cap.
        /// </summary>
        public double[,] Rk_arr = new double[2, 2];
        /// <summary>
        /// Edge distance and resistance for wood to concrete, each indexed by ancorante_tipo;
        /// Bi_Alu_calcola_Rk writes one value into every Rk_ca entry.
        /// </summary>
        public double[] zulV_ca = new double[2];
        public double[] Rk_ca = new double[2];
        /// <summary>
        /// Same layout as Rk_arr; Rk_calcola uses it instead of Rk_arr for wood to wood when
        /// alfa_trave_portata is not zero.
        /// </summary>
        public double[,] Rk_arr_alfa = new double[2, 2];
        public double Fvrk_anima_calcolata = 0;
        public double Faxk_anima_calcolata = 0;
        /// <summary>
        /// Two axial values. The H tables fill them when release is below 2, and the ntipo 3 branch
        /// derives them from fasteners and dowels. For wood to concrete with ntipo below 3, the
        /// first entry is raised to the larger of the two.
        /// </summary>
        public double[] Fax_k = new double[2];
        /// <summary>
        /// Divides the metal-side lateral resistance in the ntipo 3 branch; xml_read restores 1.25
        /// when the stored value is zero or less.
        /// </summary>
        public double gM_alu = 1.25;
        /// <summary>
        /// Factors applied to axial capacities in the ntipo 3 branch of Rk_calcola: index 0 goes
        /// with the flange fastener and index 1 with the anchor.
        /// </summary>
        public double[] kHy = new double[2];
        /// <summary>
        /// Same indexing as kHy; Bi_Alu_calcola_Rk uses these factors when it combines shear and
        /// axial capacities.
        /// </summary>
        public double[] kHz = new double[2];
        public double Faxk_alu = 0;
        public double Rk_lat_alu = 0;
        public double Rk_lat_beam = 0;
        /// <summary>
        /// Set by calcola_Flat_F3. The ntipo 3 branch of Rk_calcola uses half of it divided by
        /// 1000, so while it is 0 that branch gives a beam-side lateral value of zero.
        /// </summary>
        public double Flat_F3 = 0;
        /// <summary>
        /// Overwritten by calcola_Flat_F3 with 5, or with 6.5 when the supported beam's wood
        /// reports is_lamellare.
        /// </summary>
        public double kn_EC5_663 = 5;
        public double M23_k_wood = 0;
        public double M23_k_steel = 0;
        /// <summary>
        /// Only carried through XML: xml_PG and xml_write write it and xml_read reads it back.
        /// </summary>
        public double ancorante_foro_d = 0;
        /// <summary>
        /// Index into Rk_ca and zulV_ca; an index outside those arrays makes Rkv_concrete and zulV
        /// return 0 through their catch blocks.
        /// </summary>
        public int ancorante_tipo = 0;
        /// <summary>
        /// Number of self-drilling dowels; spinotto_NF_imposta raises it to at least 2 and may
        /// lower it so the row fits in H.
        /// </summary>
        public int spinotti_NF_num = 0;
        /// <summary>
        /// Dowel spacing a2; the default routine derives it from H and the count, and
        /// spinotto_NF_imposta adjusts it to the minimum spacing or to the height available.
        /// </summary>
        public double spinotti_NF_a2 = 0;
        /// <summary>
        /// Resistance of one self-drilling dowel; multiplied by spinotti_NF_num, it caps every
        /// Rk_arr cell in Rk_calcola when that product is positive.
        /// </summary>
        public double spinotto_NF_Fvk = 0;
        /// <summary>
        /// Flange fastener; its numero selects the Rk_arr row and the tipi_connettori_ala entry.
        /// xml_read replaces this object, ancorante and spinotto with new instances when their XML
        /// is present.
        /// </summary>
        public clConnettore connettore_ala = new clConnettore();
        public clTirafondo ancorante = new clTirafondo();
        public clConnettore spinotto = new clConnettore();
        /// <summary>
        /// Flange fastener counts per nailing option. Imposta_connettori copies the chiodatura
        /// entry into connettore_ala.numero_elementi, while Bi_Alu_calcola_Rk always reads index 1.
        /// </summary>
        public int[] connettore_ala_num = new int[2];
        /// <summary>
        /// Anchor data per option at index 0 and 1, shown by xml_PG in its two anchor subgroups.
        /// </summary>
        public string[] ancoranti_descr = new string[2];
        public int[] ancoranti_num = new int[2];
        public double[] ancoranti_d = new double[2];
        public double[] ancoranti_L = new double[2];
        /// <summary>
        /// Dowel counts per nailing option; the with-holes path of Imposta_connettori copies the
        /// chiodatura entry into spinotto.numero_elementi.
        /// </summary>
        public int[] spinotto_num = new int[2];
        /// <summary>
        /// <list type="bullet">
        /// <item><term>-1</term> <description>non impostato</description></item>
        /// <item><term>-2</term> <description>impostato con il metodo [default] = spinotto di lunghezza massima</description></item>
        /// <item><term>0-</term> <description>tipi di spinotto impostato manualmente</description></item>
        /// </list>
        /// </summary>
        public int spinotti_NF_tipo = -1;
        /// <summary>
        /// The distances aA through aM are only carried through XML here: xml_write stores them
        /// under distanze and xml_read loads them back.
        /// </summary>
        public double aA = 0;
        public double aB = 0;
        public double a2 = 0;
        public double a4t = 0;
        public double a4c = 0;
        public double a3t = 0;
        public double a_s = 0;
        public double aL = 0;
        public double aM = 0;
        /// <summary>
        /// Node taken from the loaded XML by xml_read, or null when the element is absent;
        /// xml_write copies its content into a new xStaffaArchivio element.
        /// </summary>
        public System.Xml.XmlNode xStaffaArchivio = null;

        #endregion
        #region metodi pubblici

        /// <summary>
        /// imposta una matrice di piastre per il render di visualizzazione su PG
        /// </summary>
        /// <param name="VD">istanza di autocad di partenza</param>
        public void imposta_piastre(ref AxVDProLib5.AxVDPro VD,clBloccoPiastre bloccoP)
        {
            // A null block is replaced by a new local instance, so the rest of the method has a
            // plate list to search and fill.
            if (bloccoP == null) { bloccoP = new clBloccoPiastre();}
            VDProLib5.vdmatrix MM = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdObjectMatrix);
            // The block matrix is recreated and initialised on every call, which discards any
            // earlier transform.
            bloccoP.MatrX= (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdObjectMatrix);
            bloccoP.MatrX.Init();
            MM.Init();

            /// ********************************************************************
            /// ala
            /// chiamo la funzione per cercare la piastra con tag = cTAG_ALA
            clPiastra _P =clFunctionsGen.func_find_piastra("tag-ala", 0, ref bloccoP.piastre);
            if (_P == null)
            {
                _P = new clPiastra(); bloccoP.piastre.Add(_P);
                _P.tag = "ala"; _P.nome = "ala";
            }
            // Tag and name are set for found and new plates alike.
            _P.tag = "ala"; _P.nome = "ala";
            _P.numero = 1; 
            // Hole groups are cleared and one fresh clForatura is added, so earlier hole layouts
            // on this plate do not survive a new call.
            _P.Forature.Clear();
            _P.Forature.Add(new clForatura());
            // The flange is La wide, H high and s thick.
            _P.b = La; _P.h = H; _P.s = s;
            _P.MatrX = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdObjectMatrix);
            _P.MatrX.Init();
            // The insertion point is shifted left by half the width, which centres the flange on x
            // = 0; the zero factors keep y and z at 0. Example: La 100 gives Pins (-50, 0, 0).
            _P.Pins = new double[3] { -_P.b / 2, 0 * _P.h, 0 * _P.s / 2 };
            _P.MatrX.Translate(_P.Pins[0], _P.Pins[1], _P.Pins[2]);

            /// ********************************************************************
            ///anima
            /// chiamo la funzione per cercare la piastra con tag = cTAG_ANIMA
            clPiastra _PA = clFunctionsGen.func_find_piastra("tag-anima", 0, ref bloccoP.piastre);
            if (_PA == null)
            {
                _PA = new clPiastra(); bloccoP.piastre.Add(_PA);
                _PA.tag = "anima"; _PA.nome = "anima";
            }
            _PA.tag = "anima";
            _PA.nome = "anima";
            _PA.numero = 2; _PA.s = s;
            // The web is drawn from its outline. VertexList holds seven (x, y) rows; rows 0 to 5
            // are assigned below, and row 6 keeps its initial (0, 0), the same point as row 0.
            _PA.disegna_da_vertici = 1;
            _PA.VertexList = new double[7, 2];
            _PA.Forature.Clear();
            _PA.Forature.Add(new clForatura());
            //imposto i vertici del contorno
            double[] Pi = new double[2];
            double[] P2 = new double[2];
            double[] P2_pre = new double[2];
            double[] P3 = new double[2];
            double[] P3_pre = new double[2];
            /// coordinata x/y dei vertici (x=y nel piano XZ e x=-z, y=x nel piano XY
            double Lb_userappoggio = Lb - s;
            double angoloanima_radianti =anima_alfa_PI();
            // The chamfer angle is converted from degrees the same way anima_alfa_PI converts the
            // web angle.
            double angolosmusso_radianti = smusso_alfa * Math.PI / 180;
            /// imposto il valore attuale
            _PA.VertexList[0, 0] = 0;
            _PA.VertexList[0, 1] = 0;
            // P2 is the lower end of the free edge. Math.Min(0, smusso_h) only acts for a negative
            // chamfer height, which lifts the point by that amount. Example: length 115,
            // anima_alfa 0 and smusso_h -20 give P2 (115, 20); with smusso_h 10 it stays (115, 0).
            P2 = new double[] { Lb_userappoggio * Math.Cos(angoloanima_radianti), Lb_userappoggio * Math.Sin(angoloanima_radianti)-Math.Min(0,smusso_h) };
            /// punto di intersezione del raggio dello smusso passante per il vertice inferiore
            double xint = P2[0];
            double yint = P2[1];
            // A negative smusso_h puts a chamfer at the lower corner. P2_pre comes from geomPolar
            // applied to P2 with the absolute chamfer angle and distance -100. P3 still holds its
            // initial (0, 0) here, so the other point pair passed to geomInters runs from the
            // origin to Pi, the unlifted lower end.
            if (smusso_h < 0)
            {
                P3_pre = P2;
                P2_pre = clFunctionsGen.geomPolar(P3_pre,Math.Abs(angolosmusso_radianti),-100);
                Pi = new double[2] { Lb_userappoggio * Math.Cos(angoloanima_radianti), Lb_userappoggio * Math.Sin(angoloanima_radianti)};
                var xyint = clFunctionsGen.geomInters(0, P3, Pi, P3_pre, P2_pre);
                // An intersection with positive x becomes vertex 1; a null result, or one at x ≤
                // 0, puts vertex 1 on the origin.
                if (xyint != null)
                {
                    if (xyint[0] > 0)
                    {
                        xint = xyint[0];
                        yint = xyint[1];
                    }
                    else
                    {
                        xint = 0;
                        yint = 0;
                    }
                }
                else
                {
                    xint = 0;
                    yint = 0;
                }
            }
            _PA.VertexList[1, 0] = xint;
            _PA.VertexList[1, 1] = yint;
            /// 
            P2_pre = new double[] { 0, H };
            // P3_pre is the upper end of the free edge, lowered only by a positive smusso_h
            // through Math.Max. Example: H 120, length 115, angle 0 and smusso_h 10 give (115,
            // 110).
            P3_pre = new double[] { Lb_userappoggio * Math.Cos(angoloanima_radianti), H + Lb_userappoggio * Math.Sin(angoloanima_radianti) - Math.Max(0, smusso_h) };
            _PA.VertexList[2, 0] = P2[0];
            // Vertex 2 takes the lower of P2 and the upper end, so a large lower chamfer cannot
            // push it above vertex 3. Example: P2 y 20 and P3_pre y 120 give 20.
            _PA.VertexList[2, 1] = Math.Min(P2[1], P3_pre[1]);
            _PA.VertexList[5, 0] =P2_pre[0];
            _PA.VertexList[5, 1] =P2_pre[1];
            // Vertices 3 and 4 both start at the upper end of the free edge, and vertex 5 is (0,
            // H), the top of the fixed edge. Without a positive chamfer, rows 3 and 4 coincide.
            _PA.VertexList[4, 0] = P3_pre[0];
            _PA.VertexList[4, 1] = P3_pre[1];
            _PA.VertexList[3, 0] = P3_pre[0];
            _PA.VertexList[3, 1] = P3_pre[1];
            /// imposto il valore successivo
            if (smusso_h > 0)
            {
                P3 = new double[] { 0, H };
                P2=new double[] { Lb_userappoggio*Math.Cos(angoloanima_radianti), H + Lb_userappoggio * Math.Sin(angoloanima_radianti)};
                P2_pre = clFunctionsGen.geomPolar(P2,Math.Abs(angolosmusso_radianti), -100);
                Pi = new double[2] { Lb_userappoggio * Math.Cos(angoloanima_radianti), Lb_userappoggio * Math.Sin(angoloanima_radianti) };
                var xyint = clFunctionsGen.geomInters(0, P3 , Pi, P2, P2_pre);
                // Same fallback as for the lower chamfer: only a non-null result with positive x
                // replaces vertex 4; otherwise vertex 4 is placed at the origin.
                if (xyint != null)
                {
                    if (xyint[0] > 0)
                    {
                        xint = xyint[0];
                        yint = xyint[1];
                    }
                    else
                    {
                        xint = 0;
                        yint = 0;
                    }
                }
                else
                {
                    xint = 0;
                    yint = 0;
                }
                _PA.VertexList[4, 0] =xint;
                _PA.VertexList[4, 1] = yint;
            }

            /// ruoto e traslo la matrice
            _PA.MatrX = (VDProLib5.vdmatrix)VD.CreateInstance(VDProLib5.VdConstObjectType.vdObjectMatrix);
            _PA.MatrX.Init();
            // The web matrix turns the outline a quarter turn about Y relative to the flange,
            // whose matrix is only translated. The translation by s along z offsets the web by the
            // flange thickness.
            _PA.MatrX.RotateY(-Math.PI / 2);
            _PA.Pins = new double[3] { 0, 0, s };
            _PA.MatrX.Translate(_PA.Pins[0], _PA.Pins[1], _PA.Pins[2]);

            // Hole layouts are assigned only after both plates exist in the block.
            imposta_fori_piastre(bloccoP);

        }
        public void imposta_fori_piastre(clBloccoPiastre bloccoP)
        {
            // Passes the whole block to clFunctionsGen.StaffaAlu_imposta_fori.
            clFunctionsGen.StaffaAlu_imposta_fori(bloccoP);
        }
        /// <summary>
        /// restituisce l'angolo anima in radianti
        /// </summary>
        /// <returns></returns>
       public double anima_alfa_PI()
        {
            // Converts degrees to radians: 30 gives about 0.5236.
            return anima_alfa * Math.PI / 180;
        }
        /// <summary>
        /// ritorna la capacità portante delle staffe in alluminio per la sola ala lato trave legno: 
        /// Rkv.alu=Rk.min(ala-legno,alla-alu)
        /// </summary>
        public double Rkv_timber()
        {            
          double Rkv=0;
          try 
          { 
          // The row comes from the flange connector and the column from chiodatura; an
          // out-of-range index or a null connettore_ala is caught, and the method returns 0.
          Rkv=Rk_arr[connettore_ala.numero, chiodatura]; 
            }catch (Exception) { }
          return Rkv;
        }
        public double Rkv_concrete()
        {
            double Rkv = 0;
            // Same pattern for the concrete option: an ancorante_tipo outside Rk_ca yields 0.
            try { Rkv = Rk_ca[ancorante_tipo]; } catch (Exception) { }
            return Rkv;
        }
        /// <summary>
        /// ritorna la capacità portante delle staffe in alluminio ma dal punto di vista del calcolo
        /// </summary>
        public double Rk_calcola()
        {
            // The whole body runs in one try block with an empty catch. After an exception, the
            // method returns the Rkv reached so far and keeps every field change made before it.
            double Rkv = 0;
            try
            {
                // ETA is reset on each call and then replaced for ntipo 3, or for ntipo 2
                // depending on a text inside archivio_id.
                ETA = "09/0361-2024";
                if (ntipo == 3)
                {
                    // For ntipo 3, Rk_arr and Rk_ca are first rebuilt from connector data. All
                    // four Rk_arr cells then hold the same value, so [0, 0] stands for any nailing
                    // option.
                    Bi_Alu_calcola_Rk();
                    Rkv = Rk_arr[0, 0];
                    if (tipo_collegamento == 1) { Rkv = Rk_ca[ancorante_tipo]; }
                    ETA = "23/0682-2023/10/09";
                }
                else
                {

                    if (ntipo == 2 && !archivio_id.Contains("2024")) { ETA = "09/0361-2019"; }
                    if (ntipo < 3)
                    {
                        // Without holes (con_fori 0), or when spinotto.tv is 0, a positive total
                        // dowel resistance caps every Rk_arr cell. Example: spinotto_NF_Fvk 4.2
                        // with 5 dowels gives 21, so cells 25 and 18 become 21 and 18. The cap is
                        // written back into Rk_arr, so values only decrease over repeated calls
                        // until they are reloaded or recomputed.
                        if (con_fori == 0 || spinotto.tv == 0)
                        {
                            if ( spinotto_NF_Fvk * spinotti_NF_num>0)
                            {
                                Rkv = spinotto_NF_Fvk * (double)spinotti_NF_num;
                                for (int ndx = 0; ndx < Rk_arr.GetLength(0); ndx++)
                                {
                                    Rk_arr[ndx, 0] = Math.Min(Rkv, Rk_arr[ndx, 0]);
                                    Rk_arr[ndx, 1] = Math.Min(Rkv, Rk_arr[ndx, 1]);
                                }
                            }
                        }
                    }
                    // Later lines override earlier ones: a nonzero alfa_trave_portata switches
                    // wood to wood to Rk_arr_alfa, and tipo_collegamento 1 uses Rk_ca by
                    // ancorante_tipo. An index outside the arrays throws into the outer catch.
                    if (tipo_collegamento == 0) { Rkv = Rk_arr[connettore_ala.numero, chiodatura]; }
                    if (tipo_collegamento == 0 && alfa_trave_portata != 0) { Rkv = Rk_arr_alfa[connettore_ala.numero, chiodatura]; }
                    if (tipo_collegamento == 1) { Rkv = Rk_ca[ancorante_tipo]; }
                }
                // For ntipo below 3, lateral and axial values come from fixed tables only when
                // release is below 2; higher releases keep the values loaded from XML.
                if (ntipo < 3)
                {                                          
                    if (release < 2)
                    {
                        // Zeroing first means that an H not found in the matching table, or a tipo
                        // with no matching series keyword, leaves Rk_lat_alu, Rk_lat_beam and
                        // Fax_k at 0. Matching uses exact double equality on H.
                        Rk_lat_alu = 0;
                        Rk_lat_beam = 0;
                        Fax_k = new double[2] { 0, 0 };
                        //* Alluminii
                        if (tipo.ToLower().Contains("alumini"))
                        {
                            if (H == 65) { Rk_lat_alu = 1.6; Rk_lat_beam = 3.1; Fax_k = new double[2] { 15.5, 15.5 }; }
                            if (H == 95) { Rk_lat_alu = 2.3; Rk_lat_beam = 4.1; Fax_k = new double[2] { 24.3, 24.3 }; }
                            if (H == 125) { Rk_lat_alu = 3.0; Rk_lat_beam = 5.1; Fax_k = new double[2] { 33.2, 33.2 }; }
                            if (H == 155) { Rk_lat_alu = 3.8; Rk_lat_beam = 6.2; Fax_k = new double[2] { 42.0, 42.0 }; }
                            if (H == 185) { Rk_lat_alu = 4.5; Rk_lat_beam = 7.2; Fax_k = new double[2] { 50.8, 50.8 }; }
                            if (H == 215) { Rk_lat_alu = 5.2; Rk_lat_beam = 8.2; Fax_k = new double[2] { 59.7, 59.7 }; }
                        }
                        /// *alumidi
                        if (tipo.ToLower().Contains("alumidi"))
                        {
                            Rk_lat_alu = 0;
                            Rk_lat_beam = 0;
                            if (H == 80) { Rk_lat_alu = 3.6; Rk_lat_beam = 9.0; Fax_k = new double[2] { 11.3,23.9 }; }
                            // Example from the second table: H 120 gives Rk_lat_alu 5.4,
                            // Rk_lat_beam 12.0 and Fax_k {17.8, 37.5}.
                            if (H == 120) { Rk_lat_alu = 5.4; Rk_lat_beam = 12.0; Fax_k = new double[2] { 17.8, 37.5 }; }
                            if (H == 160) { Rk_lat_alu = 7.2; Rk_lat_beam = 15.0; Fax_k = new double[2] { 24.3, 51.2 }; }
                            if (H == 200) { Rk_lat_alu = 9.1; Rk_lat_beam = 18.0; Fax_k = new double[2] { 30.8, 64.8 }; }
                            if (H == 240) { Rk_lat_alu = 10.9; Rk_lat_beam = 21.0; Fax_k = new double[2] { 37.3, 78.4 }; }
                            if (H == 280) { Rk_lat_alu = 12.7; Rk_lat_beam = 28.1; Fax_k = new double[2] { 43.7,92.1 }; }
                            if (H == 320) { Rk_lat_alu = 14.5; Rk_lat_beam = 31.6; Fax_k = new double[2] { 50.2, 105.7 }; }
                            if (H == 360) { Rk_lat_alu = 16.3; Rk_lat_beam = 40.1; Fax_k = new double[2] { 56.7, 119.4 }; }
                            if (H == 400) { Rk_lat_alu = 18.1; Rk_lat_beam = 44.1; Fax_k = new double[2] { 63.2, 133.0 }; }
                            if (H == 440) { Rk_lat_alu = 19.9; Rk_lat_beam = 48.1; Fax_k = new double[2] { 69.7, 146.6 }; }
                        }
                        /// *alumaxi
                        if (tipo.ToLower().Contains("alumaxi"))
                        {
                            Rk_lat_alu = 0; Rk_lat_beam = 0;
                            if (H == 384) { Rk_lat_alu = 31.2; Rk_lat_beam = 34.3; Fax_k = new double[2] { 79.2, 144.3 }; }
                            if (H == 448) { Rk_lat_alu = 36.4; Rk_lat_beam = 39.4; Fax_k = new double[2] { 92.4, 168.3 }; }
                            // Example from the third table: H 512 gives Rk_lat_alu 41.6,
                            // Rk_lat_beam 44.4 and Fax_k {105.6, 192.3}.
                            if (H == 512) { Rk_lat_alu = 41.6; Rk_lat_beam = 44.4; Fax_k = new double[2] { 105.6, 192.3 }; }
                            if (H == 576) { Rk_lat_alu = 46.8; Rk_lat_beam = 49.5; Fax_k = new double[2] { 118.8, 216.4 }; }
                            if (H == 640) { Rk_lat_alu = 52.0; Rk_lat_beam = 69.1; Fax_k = new double[2] { 132.0, 240.4 }; }
                            if (H == 704) { Rk_lat_alu = 57.2; Rk_lat_beam = 75.6; Fax_k = new double[2] { 145.2, 264.5 }; }
                            if (H == 768) { Rk_lat_alu = 62.4; Rk_lat_beam = 82.0; Fax_k = new double[2] { 158.4, 288.5 }; }
                            if (H == 832) { Rk_lat_alu = 67.6; Rk_lat_beam = 88.4; Fax_k = new double[2] { 171.6, 312.5 }; }
                            if (H == 896) { Rk_lat_alu = 72.8; Rk_lat_beam = 94.9; Fax_k = new double[2] { 184.8, 336.6 }; }
                            if (H == 960) { Rk_lat_alu = 78.0; Rk_lat_beam = 101.3; Fax_k = new double[2] { 198.0, 360.6 }; }
                        }
                    }
                    if (tipo_collegamento == 1)
                    {
                        // For wood to concrete, the first axial value is raised to the larger of
                        // the two. Example: {17.8, 37.5} becomes {37.5, 37.5}.
                        Fax_k[0] = Math.Max(Fax_k[0], Fax_k[1]);
                        Fax_k[1] = Fax_k[1];
                    }
                }
                else
                {
                    /// *nuova bi-alu
                    ///* resistenza alla rottura ala lato alluminio
                    Rk_lat_alu = 45.3 * H/1000;
                    // For ntipo 3 and above, the metal-side lateral resistance grows linearly with
                    // H and is divided by gM_alu. Example: H 200 gives 45.3 × 200 / 1000 = 9.06,
                    // and 9.06 / 1.25 = 7.248.
                    Rk_lat_alu = Rk_lat_alu / gM_alu;
                    // The beam-side limit on the next line is half of Flat_F3 divided by 1000, so
                    // calcola_Flat_F3 has to run before this branch to get a nonzero result.
                    Rk_lat_beam = 0;
                    /// *resistenza alla rottura ala lato trave
                    double Rk_lat_alu_calc = 0.5 * Flat_F3 / 1000;
                    ///* connessione al legno (viti)
                    connettore_ala.numero_elementi_tot = 2 * connettore_ala.numero_elementi;
                    // The flange fastener shear capacity uses numero_elementi_tot, which is set
                    // just above to twice numero_elementi. The axial capacity uses kHy[0]. Both
                    // are divided by 1000.
                    double R1_trave_legno = (double)(connettore_ala.numero_elementi_tot) * connettore_ala.FvRk / 1000;
                    double R2_trave_legno = kHy[0] * connettore_ala.FaxkRk / 1000;
                    // For wood to concrete, the two capacities come from the anchor count times
                    // ancorante_Vrd and from kHy[1] times ancorante_Nrd, without dividing by 1000.
                    if (tipo_collegamento == 1)
                    {
                        ///* connessione con ancorante o tassello
                        R1_trave_legno = (double)ancorante.numero_elementi * ancorante.ancorante_Vrd;
                        R2_trave_legno = kHy[1] * ancorante.ancorante_Nrd;
                    }
                    double Rk_lat_beam_calc = 0;
                    if (R1_trave_legno + R2_trave_legno > 0)
                    {
                     // The two capacities are combined as 1 / sqrt(1/R1² + 1/R2²). Example: R1 12
                     // and R2 16 give sqrt(0.00694 + 0.00391) ≈ 0.1042, so the result is 9.6. If
                     // either capacity is 0, its reciprocal is infinite in double arithmetic and
                     // 1/∞ gives a result of 0.
                     Rk_lat_beam_calc= Math.Sqrt(Math.Pow(1/R1_trave_legno, 2) + Math.Pow(1/R2_trave_legno, 2));
                        if (Rk_lat_beam_calc>0) { Rk_lat_beam_calc = 1 /Rk_lat_beam_calc; }                     
                    }
                    // The beam side takes the smaller of the combined fastener value and the
                    // Flat_F3 limit. For wood to concrete the roles swap: Rk_lat_beam becomes the
                    // Flat_F3 limit, and Rk_lat_alu is lowered to the combined value when that is
                    // smaller.
                    Rk_lat_beam = Math.Min(Rk_lat_beam_calc, Rk_lat_alu_calc);
                    if (tipo_collegamento == 1)
                    {
                        Rk_lat_beam = Rk_lat_alu_calc;
                        Rk_lat_alu = Math.Min(Rk_lat_alu, Rk_lat_beam_calc);
                    }
                    //'*resistenza a trazione traverso calcolo
                    R1_trave_legno = 0.4 * (double)(connettore_ala.numero_elementi_tot) * connettore_ala.FaxkRk / 1000;
                    // Axial values: flange fasteners give 0.4 × count × FaxkRk / 1000, and dowels
                    // give count × FvRk / 1000. Wood to wood stores the smaller in both entries.
                    // Wood to concrete stores the dowel value in Fax_k[0], and in Fax_k[1] the
                    // smaller of it and 0.4 × anchors × ancorante_Nrd. Example: 8 fasteners at
                    // 2500 give 8 and 6 dowels at 3000 give 18, so Fax_k becomes {8, 8}.
                    R2_trave_legno = spinotto.numero_elementi * spinotto.FvRk / 1000;
                    double Fv_min = R2_trave_legno;
                    if (tipo_collegamento == 0)
                    {
                        Fv_min = Math.Min(R1_trave_legno, R2_trave_legno);
                    }
                    Fax_k[0] = Fv_min;
                    if (tipo_collegamento == 1)
                    {
                        ///* connessione con ancorante o tassello
                        R1_trave_legno = 0.4 * (double)ancorante.numero_elementi * ancorante.ancorante_Nrd;
                        Fv_min = Math.Min(R1_trave_legno, R2_trave_legno);
                    }
                    Fax_k[1] = Fv_min;
                }
            }
            catch (Exception) { }
            return Rkv;
        }

        /// <summary>
        /// Fills Rk_arr and Rk_ca for ntipo 3 from connector data and always returns 1. Its catch
        /// is empty, so after an exception Rk_arr keeps the zeros of the fresh allocation.
        /// </summary>
        public int Bi_Alu_calcola_Rk ()
        {
            try
            {
                // A new zero array of the same shape replaces Rk_arr; the four writes below need
                // it to be at least 2 by 2.
                Rk_arr = new double[Rk_arr.GetLength(0), Rk_arr.GetLength(1)];
                double R1_trave_legno = spinotto.numero_elementi * spinotto.FvRk;
                // The fastener count is taken from connettore_ala_num[1] whatever chiodatura is,
                // doubled and multiplied by FvRk. It is then combined with kHz[0] × FaxkRk as 1 /
                // sqrt(1/a² + 1/b²).
                double R2_trave_legno = 2 * connettore_ala_num[1] * connettore_ala.FvRk;
                double R1_trave_portante = kHz[0] * connettore_ala.FaxkRk;
                double R2_trave_portante = Math.Sqrt(Math.Pow(1/R2_trave_legno, 2)+ Math.Pow(1/R1_trave_portante, 2));
                if(R2_trave_portante > 0) { R2_trave_portante = 1 / R2_trave_portante; }
                double Fv_min = R1_trave_legno;
                // Wood to concrete keeps only the dowel capacity, while wood to wood takes the
                // smaller of the two. Example: 6 dowels at 3000 give 18000; 2 × 4 × 1500 = 12000
                // combined with 16000 gives 9600. Every cell therefore becomes 9.6 after dividing
                // by 1000 and rounding to two decimals.
                if (tipo_collegamento == 0) { Fv_min = Math.Min(R1_trave_legno, R2_trave_portante); }
                Fv_min = Math.Round(Fv_min / 1000, 2);
                Rk_arr[0, 0] = Fv_min;
                Rk_arr[0, 1] = Fv_min;
                Rk_arr[1, 0] = Fv_min;
                Rk_arr[1, 1] = Fv_min;
                /// *connessione legno-c.a.
                //* connessione al legno (viti)
                double R1_trave_legno_ca =ancorante.numero_elementi * ancorante.ancorante_Vrd;
                double R1_ca = kHz[1] * ancorante.ancorante_Nrd;
                double R2_ca =   Math.Sqrt(Math.Pow(1/ R1_trave_legno_ca,2) + Math.Pow(1/R1_ca,2));
                if (R2_ca > 0) { R2_ca = 1 / R2_ca; }
                R2_ca = Math.Round(R2_ca, 2);
                for (int ndx = 0; ndx < Rk_ca.Length; ndx++) { Rk_ca[ndx] = R2_ca; }
            } 
            catch (Exception) { }
            return 1;
        }
        /// <summary>
        /// caloca la resistenza a taglio/fessurazione delle travi in funzione di dimensioni, tipo di trave e classe di resistenza
        /// </summary>
        /// <param name="trave_portata">istanza della trave secondaria</param>
        /// <returns></returns>
        public double calcola_Flat_F3(ref clTrave trave_portata)
        {
            // Flat_F3 is cleared first, so a null beam leaves it at 0 and the method returns 0.
            Flat_F3 = 0;
            if (trave_portata == null) { return 0; }
            kn_EC5_663 = 5;
            // The factor switches from 5 to 6.5 when the beam's wood reports is_lamellare.
            if (trave_portata.legno.is_lamellare()) { kn_EC5_663 = 6.5; }
            // The result is kn × b × h × fvk / (sqrt(b) × (1.5 + 219 / b)). Example: kn 5, b 100,
            // h 200 and fvk 4 give 400000 / (10 × 3.69) ≈ 10840. With b 0 the divisor is 0 × ∞,
            // which is NaN, so the t2 > 0 test fails and Flat_F3 stays 0.
            double t1 = kn_EC5_663 * trave_portata.b * trave_portata.h * trave_portata.legno.fvk;
            double t2 = Math.Sqrt(trave_portata.b) * (1.5 + 219 / trave_portata.b);
            if (t2 > 0) { Flat_F3 = t1 / t2; }
            return Flat_F3;
        }

        /// <summary>
        /// ritorna la distanza minima dal bordo per le chiodature laterali della staffa in alluminio
        /// </summary>
        /// <returns></returns>
        public double zulV()
        {
            double  a=0;
            try
            {
                // Wood to wood reads zulV_arr by chiodatura, and wood to concrete reads zulV_ca by
                // ancorante_tipo. An index outside the arrays is caught and 0 is returned, as it
                // is for any other tipo_collegamento.
                if (tipo_collegamento == 0) { a = zulV_arr[chiodatura]; }
                if (tipo_collegamento ==1) { a = zulV_ca[ancorante_tipo]; }
            }
            catch { }
            return a;
        }
        /// <summary>
        /// imposta il diametro e la lunghezza dello spinotto per le staffe in aluminio
        /// </summary>
        public double[,] spinotti_d_L()
        {
            // Returns a 2 by 2 array: row 0 holds diameter and length for partial nailing, and row
            // 1 holds them for total nailing.
            double[,] spinotto_dld = new double[2, 2] ;
            double NF_spinotti_d_parz = 7.5;
            double NF_spinotti_L_parz = 115;
            double NF_spinotti_d_tot = 12;
            double NF_spinotti_L_tot = 120;
            // ntipo 0 and 1 have their own cases; the default covers 2, 3 and any other value,
            // with one diameter and one length for both rows.
            switch (ntipo)
            {
                /// *Alumini
                case 0:
                    NF_spinotti_d_parz = 7.5;
                    NF_spinotti_d_tot = 8;
                    NF_spinotti_L_parz = 55;
                    NF_spinotti_L_tot = 60;
                  break;
                /// *Alumidi
                case 1:
                    NF_spinotti_d_parz = 7.5;
                    NF_spinotti_d_tot = 12;
                    NF_spinotti_L_parz = 115;
                    NF_spinotti_L_tot = 120;
                    // Length thresholds on H apply above 240 and again above 320, with the later
                    // test overriding the earlier one. Example: ntipo 1 with H 280 gives {{7.5,
                    // 135}, {12, 140}}, and H 360 gives {{7.5, 155}, {12, 160}}.
                    if (H > 240) { NF_spinotti_L_parz = 135; }
                    if (H > 320) { NF_spinotti_L_parz = 155; }
                    if (H > 240) { NF_spinotti_L_tot = 140; }
                    if (H > 320) { NF_spinotti_L_tot = 160; }
                    break;
                /// *Alumaxi
                default:
                    NF_spinotti_d_parz = 16;
                    NF_spinotti_d_tot = NF_spinotti_d_parz;
                    NF_spinotti_L_parz = 160;
                    // Above 576, the single length grows from 160 to 200 for both rows.
                    if (H > 576) { NF_spinotti_L_parz = 200; }
                    NF_spinotti_L_tot = NF_spinotti_L_parz;
                    break;
            }
           double[,] a = new double[2, 2] {{NF_spinotti_d_parz,NF_spinotti_L_parz},{NF_spinotti_d_tot,NF_spinotti_L_tot}};
            spinotto_dld = a;
            return spinotto_dld;
        }
        /// <summary>
        /// imposta per le staffe un collegamento alla trave con:
        /// -spinotti autoforanti: connettore_ala = viti o chiodi/ spinotto
        /// -connessioni legno-legno con spinotti passanti:  connettore_ala = viti o chiodi / spinotto = spinotto Ø7 o Ø12
        /// -connessione legno-legno con ancoranti o tasselli:connettore_ala = viti o chiodi/ spinotto = ancorante Ø13 o tassello
        /// poi assegna il numero di chiodi e di spinotti per la verifica
        /// </summary>
        /// <param name="ala">piastra in alluminio</param>
        /// <param name="anima">piastra in lamiera</param>
        /// <param name="Uconnettore_ala">istanza da assegnare al contrllo UI per la scelta del tipo di ala</param>
        /// <param name="Uconnettore_anima">istanza da assegnare al controllo UI per la scelta degli spinotti</param>
        /// <returns></returns>
        public List<string> Imposta_connettori(clPiastra ala,clPiastra anima,clConnettore Uconnettore_ala,clConnettore Uconnettore_anima,clBloccoAncoraggio Uancoraggio)
        {
            // Collects messages for the caller; problems do not stop the method. The entry
            // "compila_tv" is appended last when a UI connector differed in type, description or
            // length before it was overwritten.
            List<string> errori = new List<string>();            
            string s = "", msg = "";
            string[] sr;
            bool diametroDiverso = false;
            /// *scelta ala 
            /// ***********************************************************************
            if (connettore_ala == null) { errori.Add("Connettore ala non impostato correttamente.\n Effettuare nuovamente la selezione"); }
            else
            {
                if (tipi_connettori_ala.Length == 0) { errori.Add("Nessun connettore selezionato per la connessione lato ala"); }
                else
                {
                    // An index past the end is clamped to the last description.
                    if (connettore_ala.numero >= tipi_connettori_ala.Length) { connettore_ala.numero = tipi_connettori_ala.Length - 1; }
                    s = tipi_connettori_ala[connettore_ala.numero];
                    // The fastener type defaults to 2 and becomes 6 when the lower-case text
                    // contains either of the two keywords tested.
                    connettore_ala.tipo = 2;
                    if (s.ToLower().Contains("chiod") || s.ToLower().Contains("anker")) { connettore_ala.tipo = 6; }
                    // A text with both 'Ø' and 'x' is parsed from after the last 'Ø': "… Ø5x60"
                    // splits into "5" and "60", giving d 5 and L 60, and the text is kept as
                    // descrizione_espl. Other texts go to the named cases.
                    if (s.Contains("Ø") && s.Contains("x"))
                    {
                        sr = s.Split('Ø');
                        sr = sr[sr.Length - 1].Split('x');
                        connettore_ala.d = clFunctionsGen.func_converti_string_to_db(sr[0]);
                        connettore_ala.L = clFunctionsGen.func_converti_string_to_db(sr[1]);
                        connettore_ala.descrizione_espl = s;
                    }
                    else
                    {
                        switch (s)
                        {
                            /// *viti LBS
                            case "viti LBS Ø5x60":
                                connettore_ala.d = 5;
                                connettore_ala.L = 60;
                            break;
                            /// *viti HBS+ evo
                            case "viti HBS+ evo Ø5x60":
                                connettore_ala.d = 4;
                                connettore_ala.L = 60;
                            break;
                            /// *chiodi anker LBA
                            case "chiodo anker LBA Ø4x60":
                                connettore_ala.d = 4;
                                connettore_ala.L = 60;
                            break;
                            /// *chiodi anker LBA
                            case "chiodo anker LBA Ø6x100":
                                connettore_ala.d = 6;
                                connettore_ala.L = 100;
                            break;
                        }
                    }
                    /// *limiti verifica bi-alu
                    if (ntipo == 3)
                    {
                        if (connettore_ala.tipo == 2 && connettore_ala.L < 35) { connettore_ala.L = 35; }
                        if (connettore_ala.tipo == 2 && connettore_ala.L > 70) { connettore_ala.L = 70; }
                        if (connettore_ala.tipo == 6 && connettore_ala.L < 40) { connettore_ala.L = 40; }
                        if (connettore_ala.tipo == 6 && connettore_ala.L > 75) { connettore_ala.L = 75; }
                        if (connettore_ala.tipo == 2)
                        {
                            ///* viti LBS Ø5x60
                            connettore_ala.Myk_espl = 7546 ;
                            connettore_ala.fax_espl = 15.62;
                            connettore_ala.faxk = 15.62;
                            connettore_ala.fheadk = 35.61;
                            connettore_ala.Ftensk = 2.59; 
                        }
                        /// chiodi anker
                        if (connettore_ala.tipo == 6)
                        {

                            connettore_ala.Myk_espl = 6500;
                        }
                    }
                    // The element count follows the current nailing option.
                    connettore_ala.numero_elementi = connettore_ala_num[chiodatura];
                    /// *se posso, salvo i dati nel controllo utente UI
                    if (Uconnettore_ala != null)
                    {

                        // The difference test runs before the copy, so it compares the UI object's
                        // old values with the newly derived ones.
                        if (Uconnettore_ala.tipo != connettore_ala.tipo || Uconnettore_ala.descrizione_espl != connettore_ala.descrizione_espl||Uconnettore_ala.L!=connettore_ala.L) { diametroDiverso = true; }
                        Uconnettore_ala.d = connettore_ala.d;
                        Uconnettore_ala.L = connettore_ala.L;
                        Uconnettore_ala.Lsec = connettore_ala.Lsec;
                        Uconnettore_ala.descrizione_espl = connettore_ala.descrizione_espl;
                        Uconnettore_ala.tipo = connettore_ala.tipo;
                        Uconnettore_ala.numero_elementi = connettore_ala.numero_elementi;
                        // The marker is appended only once, so repeated calls do not keep growing
                        // pg1_show.
                        if (!Uconnettore_ala.pg1_show.Contains("|staffaAlu|"))
                        { Uconnettore_ala.pg1_show += "|staffaAlu|"; }
                        Uconnettore_ala.tipi_esclusi = "03457";
                        Uconnettore_ala.dist_a1 = connettore_ala.dist_a1 ;
                        Uconnettore_ala.dist_a2 = connettore_ala.dist_a2;
                        /// *assegno i parametri della piastra ala
                        if (ala.Forature.Count>0)
                        {
                            Uconnettore_ala.foratura.sfalsamento_file = ala.Forature[0].sfalsamento_file;
                            Uconnettore_ala.foratura.numero_file_long = ala.Forature[0].numero_file_long/2;
                            Uconnettore_ala.foratura.numero_file_trasv = ala.Forature[0].numero_file_trasv;
                        }                                                
                    }
                }
            }
            /// *scelta anima
            /// ********************************************************************************
            if (spinotto == null) { errori.Add("Connettore anima non impostato correttamente.\n Effettuare nuovamente la selezione"); }
            else
            {
                // Dowels are reset to class 2 and type 3 before the branches below refine them.
                spinotto.classe = 2;spinotto.tipo = 3;
                if (Uconnettore_anima != null) { Uconnettore_anima.classe = spinotto.classe; }
                /// *verifica spinotti autoforanti;
                if (con_fori == 0)
                {
                    // On the self-drilling path, spinotto_NF_imposta first sets count, spacing,
                    // diameter and length, and its messages join this list.
                    errori.AddRange(spinotto_NF_imposta());
                    spinotto.tipo = 3;
                    // Both lists come from Spinotti_autoforanti_list with the current diameter and
                    // no width limit, in the same order, so one index fits both. For ntipo below
                    // 3, a diameter other than 0 or 7.5 gives empty lists and nothing changes.
                    var alista = Spinotti_autoforanti_list_descr(spinotto.d, false);
                    var aLista = Spinotti_autoforanti_list(spinotto.d, false);
                    if (spinotti_NF_tipo < 0 || spinotto.L > b_trave_portata)
                    {
                        s = "";
                        // Scans from the longest entry down and takes the first one not longer
                        // than b_trave_portata. Example: lengths 55 to 235 in steps of 20 with
                        // b_trave_portata 130 select 115 at index 3. A width of 0 matches nothing
                        // and leaves the dowel unchanged.
                        for (int ndx = aLista.Count - 1; ndx >= 0; ndx--)
                        {
                            if (aLista[ndx][1] <= b_trave_portata)
                            {
                                spinotti_NF_tipo = ndx;
                                s = alista[ndx];
                                break;
                            }
                        }
                        if (s != "")
                        {
                            sr = s.Split('Ø');
                            sr = sr[sr.Length - 1].Split('x');
                            spinotto.d = clFunctionsGen.func_converti_string_to_db(sr[0]);
                            spinotto.L = clFunctionsGen.func_converti_string_to_db(sr[1]);
                            spinotto.descrizione_espl = s;
                        }
                    }
                    /// *imposto la foratura dei fori con spinotti
                    if (spinotto.foratura == null) { spinotto.foratura = new clForatura(); }

                    // If the dowel is still longer than the beam after the search, no listed
                    // length fits, and only a message is added.
                    if (spinotto.L > b_trave_portata)
                    {
                        msg = "lo spinotto selezionato ha una lunghezza > b trave portata.\n";
                        errori.Add(msg);
                    }
                    ///*rigidezze spinotti
                    spinotto.Myk_espl = 42000;                     
                    if (ntipo == 3 && spinotto.d == 7) { spinotto.Myk_espl = 31900; }
                    if (ntipo < 3)
                    {
                        spinotto.classe = 2;
                        if (spinotto.d == 7.5) { spinotto.Myk_espl = 75000; }
                    }                    
                    // Dowel count and spacing come from the self-drilling settings, laid out in a
                    // single longitudinal row.
                    spinotto.Lsec = spinotto.L;
                    spinotto.numero_elementi = spinotti_NF_num;
                    spinotto.dist_a2 = spinotti_NF_a2;
                    spinotto.foratura.numero_file_long = spinotti_NF_num;
                    spinotto.foratura.numero_file_long = spinotti_NF_num; spinotto.foratura.numero_file_trasv = 1;
                    spinotto.foratura.copia_da_connettore(ref spinotto);
                    if (Uconnettore_anima != null)
                    {
                        // The UI count is overwritten only when spinotti_NF_num is positive;
                        // otherwise the UI's existing count is copied back into spinotto a few
                        // lines later.
                        if (spinotti_NF_num > 0) { Uconnettore_anima.numero_elementi = spinotti_NF_num; }
                        Uconnettore_anima.dist_a2 = spinotti_NF_a2;
                        Uconnettore_anima.L = spinotto.L;
                        Uconnettore_anima.d = spinotto.d;
                        Uconnettore_anima.Lsec = spinotto.Lsec;
                        Uconnettore_anima.descrizione = spinotto.descrizione;
                        Uconnettore_anima.descrizione_espl = spinotto.descrizione_espl;
                        Uconnettore_anima.tipo = spinotto.tipo;
                        Uconnettore_anima.Myk_espl = spinotto.Myk_espl;
                        Uconnettore_anima.classe = spinotto.classe;
                        if(Uconnettore_anima.foratura == null) { Uconnettore_anima.foratura = new clForatura(); }
                      
                        
                        Uconnettore_anima.dist_a2 = spinotti_NF_a2;
                        Uconnettore_anima.foratura.numero_file_long  = spinotti_NF_num;
                        Uconnettore_anima.foratura.numero_file_long  = spinotti_NF_num; Uconnettore_anima.foratura.numero_file_trasv  = 1;
                        // After the UI object is filled, type, descriptions and count flow back
                        // from it into spinotto, so the two end up equal.
                        spinotto.tipo = Uconnettore_anima.tipo;
                        spinotto.descrizione = Uconnettore_anima.descrizione;
                        spinotto.descrizione_espl = Uconnettore_anima.descrizione_espl;
                        spinotto.numero_elementi = Uconnettore_anima.numero_elementi;
                        Uconnettore_anima.foratura.copia_da_connettore(ref Uconnettore_anima);
                    }
                }
                /// *verifica connessioni con spinotti su fori
                else
                {
                    // With holes, con_fori doubles as the index into tipi_spinotti, clamped to the
                    // last entry.
                    spinotto.numero = con_fori;
                    if (tipi_spinotti.Length == 0) { errori.Add("Nessun connettore selezionato per la connessione lato anima"); }
                    else
                    {
                        if (spinotto.numero >= tipi_spinotti.Length) { spinotto.numero = tipi_spinotti.Length - 1; }                        
                        s = tipi_spinotti[spinotto.numero];
                        spinotto.tipo = 3;
                        ///* tipo esclusi
                        spinotto.tipi_esclusi = "0124567";
                        // ntipo 3 forces a 12 mm dowel. Its text has 'Ø' but no 'x', so the
                        // parsing below is skipped and L stays as it was.
                        if (ntipo == 3) { s = "spinotti lisci Ø12"; spinotto.d = 12; spinotto.descrizione_espl = s; spinotto.Lsec = spinotto.L; }
                        // Parsing applies only for con_fori 1; with spinotto.tv 0, the explicit
                        // description is cleared and designazione is used instead.
                        if (s.Contains("Ø") && s.Contains("x") && con_fori == 1)
                        {
                            if (spinotto.tv == 1)
                            {
                                sr = s.Split('Ø');
                                sr = sr[sr.Length - 1].Split('x');
                                spinotto.d = clFunctionsGen.func_converti_string_to_db(sr[0]);
                                spinotto.L = clFunctionsGen.func_converti_string_to_db(sr[1]);
                                spinotto.descrizione_espl = s;
                                spinotto.Lsec = spinotto.L;
                            }
                            else
                            {
                                spinotto.descrizione_espl = "";
                                spinotto.descrizione = spinotto.designazione;
                            }
                        }
                        /// *imposto la rigidezza dello spinotto
                        spinotto.Myk_espl = 69100;
                        spinotto.classe = 2;
                        if (ntipo == 3) { spinotto.Myk_espl = 133400; spinotto.classe = 2; }
                        // For ntipo below 3 with con_fori 1, diameters below 13 switch to class 0,
                        // and the listed diameters set Myk_espl. Example: d 12 gives class 0 and
                        // 69100, while d 16 keeps class 2 with 191000.
                        if (ntipo < 3 && con_fori == 1)
                        {
                            if (spinotto.d < 13) { spinotto.classe = 0; }
                            if (spinotto.d == 8) { spinotto.Myk_espl = 24100; }
                            if (spinotto.d == 12) { spinotto.Myk_espl = 69100; }
                            if (spinotto.d == 16) { spinotto.Myk_espl = 191000; }
                            if (spinotto.d == 20) { spinotto.Myk_espl = 340000; }
                        }
                        
                        //* imposto il numero di spinotti impostato dall'utente
                        spinotto.numero_elementi = spinotto_num[chiodatura];
                        
                        if (con_fori == 0)
                        {
                            //* imposto il numero di spinotti impostato dall'utente
                            if (spinotti_NF_num > 0) { spinotto.numero_elementi = spinotti_NF_num; }
                            //* imposto il passo dei fori tra spinotti
                            if (spinotti_NF_a2 > 0) { spinotto.dist_a2 = spinotti_NF_a2; }
                            //* copio il passo da utente
                            if (spinotti_NF_a2 == 0) { spinotto.dist_a2 =spinotti_NF_a2 ; }
                        }
                        /// *copio la distanza da foratura
                        if (con_fori==1)
                        {
                            if (anima.Forature.Count > 0)
                            {
                                if (anima.Forature[0].Fori.Count>0) { spinotto.dist_a3 = anima.Forature[0].Fori[0].Pin[0] + ala.s; }
                                spinotto.dist_a1 = anima.Forature[0].passo_trasv;
                                spinotto.dist_a2 = anima.Forature[0].passo_long;
                                spinotto.foratura.numero_file_long = anima.Forature[0].numero_file_long;
                                spinotto.foratura.numero_file_trasv = anima.Forature[0].numero_file_trasv;
                                spinotto.disegna_da_fori = 1;
                                spinotto.foratura.Fori.Clear();
                                spinotto.foratura.Pin = new double[2];
                                // Hole positions are stored relative to the first hole, and then
                                // the reference point is reset to (0, 0). Example: holes at (30,
                                // 20) and (30, 60) become (0, 0) and (0, 40).
                                if (anima.Forature[0].Fori.Count > 0) { spinotto.foratura.Pin = new double[2]{ anima.Forature[0].Fori[0].Pin[0], anima.Forature[0].Fori[0].Pin[1] }; }
                                foreach (var sel in anima.Forature[0].Fori)
                                {
                                    var sel2 =new clForo();
                                    sel2.d = sel.d;
                                    sel2.Pin = new double[2] { sel.Pin[0] - spinotto.foratura.Pin[0], sel.Pin[1] -  spinotto.foratura.Pin[1] };
                                    spinotto.foratura.Fori.Add(sel2); 
                                    // Hole numbers are 1-based, taken from the list count after
                                    // each Add.
                                    sel2.numero= spinotto.foratura.Fori.Count;
                                }
                                spinotto.foratura.Pin = new double[2];
                            }
                        }
                        //'*se posso, salvo i dati nel controllo utente UI 
                        if (Uconnettore_anima != null)

                        {
                            // The same compare-before-copy rule applies as for the flange
                            // connector.
                            if (Uconnettore_anima.tipo != spinotto.tipo||Uconnettore_anima.descrizione_espl!=spinotto.descrizione_espl || Uconnettore_anima.L!=spinotto.L) { diametroDiverso = true; }
                            Uconnettore_anima.tipo = spinotto.tipo;
                            Uconnettore_anima.d = spinotto.d;
                            Uconnettore_anima.L = spinotto.L;
                            Uconnettore_anima.Lsec = spinotto.L;
                            Uconnettore_anima.descrizione_espl = spinotto.descrizione_espl;
                            spinotto.numero_elementi = spinotto_num[chiodatura];
                            Uconnettore_anima.Myk_espl = spinotto.Myk_espl;
                            Uconnettore_anima.numero_elementi = spinotto.numero_elementi;
                            if (!Uconnettore_anima.pg1_show.Contains("|staffaAlu|"))
                            { Uconnettore_anima.pg1_show += "|staffaAlu|"; }
                            Uconnettore_anima.classe = spinotto.classe;
                            /// *assegno i parametri della distanza del foro
                            Uconnettore_anima.dist_a1 = spinotto.dist_a1;
                            Uconnettore_anima.dist_a2 = spinotto.dist_a2;
                            // Edge distance and row data are copied to the UI only when the web
                            // has a hole group.
                            if (anima.Forature.Count > 0)
                            {
                                Uconnettore_anima.dist_a3 = spinotto.dist_a3;
                                Uconnettore_anima.foratura.sfalsamento_file = anima.Forature[0].sfalsamento_file;
                                Uconnettore_anima.foratura.numero_file_long = anima.Forature[0].numero_file_long;
                                Uconnettore_anima.foratura.numero_file_trasv = anima.Forature[0].numero_file_trasv;
                            }
                            Uconnettore_anima.disegna_da_fori = spinotto.disegna_da_fori;
                         Uconnettore_anima.foratura.Fori.Clear() ;
                                // spinotto.foratura.Pin is (0, 0) after the copy above, so the
                                // subtraction leaves the relative positions unchanged.
                                foreach (var sel in spinotto.foratura.Fori)
                                {
                                    var sel2 = new clForo();
                                    sel2.d = sel.d;
                                    sel2.Pin = new double[2] { sel.Pin[0] - spinotto.foratura.Pin[0], sel.Pin[1] - spinotto.foratura.Pin[1] };
                                    Uconnettore_anima.foratura.Fori.Add(sel2);
                                    sel2.numero = spinotto.foratura.Fori.Count;
                                }

                        }
                        
                    }
                }
            }




                // The anchor layout is turned into UI values only when anchor points exist and
                // func_is_dispari does not return 1 for their count. n is half the count, by
                // integer division.
                if (Uancoraggio != null)
            {
                if (ancorante.Punti_Ancoraggio.Count > 0)
                {
                    int N_Punti_Ancoraggio = ancorante.Punti_Ancoraggio.Count;
                    if (clFunctionsGen.func_is_dispari(N_Punti_Ancoraggio) != 1)
                    {
                        int n = N_Punti_Ancoraggio / 2;                        
                            var ft1 = ancorante.Punti_Ancoraggio[0];
                            var ft2 = ancorante.Punti_Ancoraggio[n-1];
                            // The pitch along Y runs from the first point to point n-1 over n-1
                            // gaps; with n equal to 1 the pitch is left unchanged. Example: 6
                            // points with y 40 at index 0 and y 200 at index 2 give n 3 and a
                            // pitch of 80. With H 240, the X edge distance is min(240 - 200, 200)
                            // = 40.
                            if (n > 1) { Uancoraggio.tirafondi_passo_Y = Math.Abs(ft1[1] - ft2[1]) / (n - 1); }
                            Uancoraggio.tirafondi_dbordo_X = Math.Min(H - ft2[1], ft2[1]);
                            Uancoraggio.tirafondi_dbordo_Y = ft2[0];
                            Uancoraggio.tirafondi_numero_Y = n;
                        
                    }
                }
            }
            // The token is added after all other messages, so callers find it at the end of the
            // list.
            if (diametroDiverso) { errori.Add("compila_tv"); }
            return errori;

        }
        /// <summary>
        /// ritorna true se scelto il collegamento con spinotti autoforanti, aggiorna il valore di L dello spinotto
        /// </summary>
        /// <returns></returns>
        public bool spinotti_check_L()
        {
            string s = "";
            // With con_fori 1, the length is clipped to the beam width and the method returns
            // true. Any other con_fori, including 2, goes through the list search below.
            if (con_fori == 1) { if (spinotto.L > b_trave_portata) { spinotto.L = b_trave_portata; } return true; }
            // The search runs only when no type was chosen or the length exceeds the beam;
            // otherwise the method returns false without changes.
            if (spinotti_NF_tipo < 0 || spinotto.L > b_trave_portata)
            {
                List<string> alista = Spinotti_autoforanti_list_descr(spinotto.d, false);
                List<double[]> aLista = Spinotti_autoforanti_list(spinotto.d, false);
                if (alista == null) { return false; }
                if (aLista == null) { return false; }
                if (alista.Count == 0) { return false; }
                if (aLista.Count == 0) { return false; }
                for (int ndx = aLista.Count - 1; ndx >= 0; ndx--)
                {
                    // Unlike Imposta_connettori, a width of 0 accepts the first entry tried, which
                    // is the longest. Example: b 0 on the ten-entry list picks 235, and b 100
                    // picks 95.
                    if (aLista[ndx][1] <= b_trave_portata || b_trave_portata==0)
                    {
                        spinotti_NF_tipo = ndx;
                        s = alista[ndx];
                        break;
                    }
                }
                // Returns false when no entry fits, and true after d, L and descrizione_espl have
                // been taken from the chosen text.
                if (s == "") { return false; }
                string[] sr = s.Split('Ø');
                sr = sr[sr.Length - 1].Split('x');
                spinotto.d = clFunctionsGen.func_converti_string_to_db(sr[0]);
                spinotto.L = clFunctionsGen.func_converti_string_to_db(sr[1]);
                spinotto.descrizione_espl = s;
                return true;
            }
            return false;
        }
        /// <summary>
        /// //*imposta numero, passo e tipo di default degli spinotti autoforanti in base all'altezza della staffa e alla larghezza della trave portata
        /// </summary>
        public void spinotti_autoforanti_imposta_default()
        {
            // ntipo 3 uses 7 mm dowels and the other types use 7.5 mm. The list is built with the
            // width limit, which for ntipo 0 keeps only the three shortest lengths.
            double dd = 7.5;
            if (ntipo == 3) { dd = 7; }
            List<double[]> aLista = Spinotti_autoforanti_list(dd, true);
            double Blimit = 0;
            // passo is the edge distance kept at top and bottom when the spacing is derived.
            double passo = 15;// mm
            if (ntipo == 0)
            {
                Blimit = 55;
                spinotti_NF_num = 2;
                //* imposto il numero di chiodi (spinotti) di dafult in funzione dell'altezza della staffa
                if (H == 65) { spinotti_NF_num = 2; }
                if (H == 95) { spinotti_NF_num = 3; }
                if (H == 125) { spinotti_NF_num = 4; }
                if (H == 155) { spinotti_NF_num = 5; }
                if (H == 185) { spinotti_NF_num = 6; }
                if (H == 215) { spinotti_NF_num = 7; }
                if (spinotti_NF_num == 0) { spinotti_NF_num = 2; }
                spinotti_NF_a2 = (H - 2 * passo) / (spinotti_NF_num - 1);
            }
            if (ntipo == 1)
            {
                if (H <= 240) { Blimit = 115; }
                if (H >= 280 && H <= 320) { Blimit = 135; }
                if (H > 320) { Blimit = 155; }
                spinotti_NF_num = 0;
                // Same scheme for ntipo 1; H 240 uses 8 instead of 9 dowels for wood to concrete.
                // Example: H 160 gives 5 dowels and (160 - 30) / 4 = 32.5. An H not in the list
                // falls back to 3.
                if ( H == 80) { spinotti_NF_num = 3; }
                if (H == 120) { spinotti_NF_num = 4; }
                if (H == 160) { spinotti_NF_num = 5; }
                if (H == 200) { spinotti_NF_num = 7; }
                if (H == 240) { spinotti_NF_num = 9; }
                if (H == 240 && this.tipo_collegamento==1) { spinotti_NF_num = 8; }
                if (H == 280) { spinotti_NF_num = 10; }
                if (H == 320) { spinotti_NF_num = 11; }
                if (H == 360) { spinotti_NF_num = 12; }
                if (H == 400) { spinotti_NF_num = 13; }
                if (H == 440) { spinotti_NF_num = 14; }
                if (spinotti_NF_num == 0) { spinotti_NF_num = 3; }
                spinotti_NF_a2 = (H - 2 * passo) / (spinotti_NF_num - 1);
            }
            if (ntipo == 2)
            {
                if (H <= 576) { Blimit = 155; }
                if (H > 576) { Blimit = 195; }
                spinotti_NF_num = 0;
                // For ntipo 2, an H not in the list falls back to 12 dowels. Example: H 384 gives
                // 12 and (384 - 30) / 11 ≈ 32.18.
                if (H == 384) { spinotti_NF_num = 12; }
                if (H == 448) { spinotti_NF_num = 14; }
                if (H == 512) { spinotti_NF_num = 16; }
                if (H == 576) { spinotti_NF_num = 18; }
                if (H == 640) { spinotti_NF_num = 20; }
                if (H == 704) { spinotti_NF_num = 22; }
                if (H == 768) { spinotti_NF_num = 24; }
                if (H == 832) { spinotti_NF_num = 26; }
                if (H == 896) { spinotti_NF_num = 28; }
                if (H == 960) { spinotti_NF_num = 30; }
                if (spinotti_NF_num == 0) { spinotti_NF_num = 12; }
                spinotti_NF_a2 = (H - 2 * passo) / (spinotti_NF_num - 1);
            }
            // The type index starts at 0 and moves to the longest listed length not exceeding
            // b_trave_portata when that width is positive. ntipo 3 sets no count or spacing in
            // this method and keeps the earlier ones.
            spinotti_NF_tipo = 0;
            Blimit = b_trave_portata;
            if (Blimit > 0)
            {
                for (int ndx = aLista.Count - 1; ndx >= 0; ndx--)
                {                
                    if (aLista[ndx][1] <= Blimit) { spinotti_NF_tipo = ndx;return; }
                }
            }
        }
        /// <summary>
        /// // *verifica imposta il tipo degli spinotti autoforanti in base alla larghezza minima della trave
        /// </summary>
        public List<string> spinotto_NF_imposta()
        {
            List<string> errori=new List<string>();
            /// *imposto il valore di default
            if (spinotti_NF_tipo < 0) { spinotti_autoforanti_imposta_default(); }
            if (spinotti_NF_tipo < 0)
            {
                errori.Add("Impossibile determinare il tipo di spinotto autoforante");
                return errori;
            }
            /// *imposto l'elenco dei possibili spinotti
            List<double[]> aLista = Spinotti_autoforanti_list(0, true); 
            if (aLista.Count <= spinotti_NF_tipo) { spinotti_NF_tipo = aLista.Count - 1; }
            if (aLista.Count == 0)
            {
                errori.Add("Impossibile determinare l'elenco di spinotti autoforanti compatibili");
                return errori;
            }
            /// *verifico che la lunghezza sia compatibile
            if (aLista[spinotti_NF_tipo][1] > b_trave_portata && b_trave_portata > 0)
            {
                for (int ndx = aLista.Count-1; ndx >= 0; ndx--)
                {
                    if (aLista[ndx][1]<=b_trave_portata)
                    {
                        spinotti_NF_tipo = ndx;
                        break;
                    }
                }
                string msg = "spinotto di lunghezza > largh. trave portata.\n Verrà selezionato uno spinotto compatibile";
                errori.Add(msg);
            }
            /// *imposto la descrizione
            spinotto.d = aLista[spinotti_NF_tipo][0];
            double d = aLista[spinotti_NF_tipo][1];
            if (d > 0) { spinotto.L = d; }
            string s = "spinotti autoforanti SBD Ø";
            if (ntipo == 3) { s = "spinotti autoforanti SFS Ø"; }
             spinotto.descrizione = s + spinotto.d.ToString() + " x " + spinotto.L.ToString();
            spinotto.descrizione = s + spinotto.d.ToString() + " x " + spinotto.L.ToString();
            spinotto.descrizione_espl = spinotto.descrizione;
            /// *imposto il numero di spinotti
            if (spinotti_NF_num < 2) { spinotti_NF_num = 2; }
            /// *verifico che i valori dei passo degli spinotti (spinotti_NF_a2) siano compatibili
            double passo_a1 = 10;
            // The minimum spacing is three diameters rounded up: 7.5 gives 23 and 7 gives 21. The
            // edge distance here is 10 at each end, so passo spreads the dowels over H - 20.
            double passo_a1_min = Math.Ceiling(3 * spinotto.d);
            double passo = (H - 2 * passo_a1) / (spinotti_NF_num - 1);
            // A nonpositive spacing takes the computed step rounded down. Example: H 120 with 4
            // dowels gives 100 / 3 ≈ 33.3, stored as 33.
            if (spinotti_NF_a2 <= 0)
            { spinotti_NF_a2 = Math.Floor(passo); }
            // A spacing below the minimum is raised to it, with a message.
            if (spinotti_NF_a2 < passo_a1_min)
            {
                errori.Add("distanza a2 tra spinotti < a2,min = " + passo_a1_min +" mm - assegnato automaticamente il valore minimo");
                spinotti_NF_a2 = passo_a1_min;
            }
            // Total length of the dowel row at the chosen spacing.
            double travePortantePassoSpinotti = (spinotti_NF_num - 1) * spinotti_NF_a2;
            // The correction runs only when the row of dowels at the chosen spacing is taller than
            // the free height and the spacing is not below the minimum. In that case the spacing
            // is reduced to the computed step if that step respects the minimum; otherwise the
            // count is reduced.
            if (H - 2* passo_a1 < travePortantePassoSpinotti && spinotti_NF_a2>=passo_a1_min)
            {
                ///se possibile riduco il passo, altrimenti riduco il numero di spinotti per collocarli nell'altezza della staffa
                int N_SpinottiNF = (int)Math.Floor((H - 2 * passo_a1) / passo_a1_min +1);
                // Example of the spacing reduction: H 120, 4 dowels, a2 40 and d 7.5 give a row of
                // 120 over a free height of 100. The step 33.3 is at least 23, so a2 becomes 33.3
                // and the message shows 33.
                if (passo >= passo_a1_min)
                {
                    spinotti_NF_a2 = passo;
                    errori.Add("distanza a2 ridotta a " + Math.Floor(passo).ToString() + " mm per limitare l'ingombro degli spinotti");
                }
                else
                {
                    {
                        // Example of the count reduction: H 80, 5 dowels, a2 25 and d 7.5 give a
                        // step of 15, below 23. The count becomes floor(60 / 23 + 1) = 3, while a2
                        // stays 25.
                        errori.Add("Il numero di spinotti è stato automaticamente ridotto a " + N_SpinottiNF.ToString() + " per rispettare le distanze min/max");
                        spinotti_NF_num = N_SpinottiNF;
                    }
                }
            }
            return errori;
        }
        /// <summary>
        ////*ritorna l'elenco degli spinotti autoforanti in base al diametro e alla larghezza minima della trave
        /// </summary>
        /// <param name="blimit">se vero verifica anche la larghezza minima della trave</param>
        /// <returns></returns>
        public List<double[]> Spinotti_autoforanti_list(double dd, bool blimit)
        {
            var spinottiAlu = new List<double[]>();
            /// *lista di default per alu-bi
            if (ntipo == 3)
            {
                // ntipo 3 ignores dd and blimit and returns nine entries of diameter 7, with
                // lengths 73 to 233 in steps of 20.
                for (int ndx = 0; ndx < 9; ndx++) { spinottiAlu.Add(new double[2] { 7, (double)(73 + ndx * 20) }); }
                return spinottiAlu;
            }
            // The other types only list diameter 7.5, which dd 0 also selects; any other dd
            // returns an empty list.
            if (dd == 0 || dd == 7.5)
            {
                spinottiAlu.Add(new double[2] { 7.5, 55 });
                spinottiAlu.Add(new double[2] { 7.5, 75 });
                spinottiAlu.Add(new double[2] { 7.5, 95 });
                // The seven longer lengths are added unless the width limit is requested with
                // ntipo 0 or below.
                if (!blimit || ntipo > 0)
                {
                    spinottiAlu.Add(new double[2] { 7.5, 115 });
                    spinottiAlu.Add(new double[2] { 7.5, 135 });
                    spinottiAlu.Add(new double[2] { 7.5, 155 });
                    spinottiAlu.Add(new double[2] { 7.5, 175 });
                    spinottiAlu.Add(new double[2] { 7.5, 195 });
                    spinottiAlu.Add(new double[2] { 7.5, 215 });
                    spinottiAlu.Add(new double[2] { 7.5, 235 });
                }
            }
            return spinottiAlu;
        }
        public List<string> Spinotti_autoforanti_list_descr(double dd, bool blimit)
        {
            // The texts match the numeric list one for one, so callers can use the same index in
            // both; ntipo 3 uses a different prefix. Numbers print with double.ToString, so the
            // decimal separator follows the current culture.
            List<string> valori = new List<string>();
            var spinottiAlu = Spinotti_autoforanti_list(dd, blimit);
            if (ntipo == 3)
            {
                if (spinottiAlu.Count > 0)
                {
                    for (int ndx = 0; ndx < spinottiAlu.Count; ndx++)
                    {
                        string sel = "spinotti autoforanti Ø" + spinottiAlu[ndx][0].ToString() + " x " + spinottiAlu[ndx][1].ToString();
                        valori.Add(sel);
                    }
                }
            }
            else
            {
                for (int ndx = 0; ndx < spinottiAlu.Count; ndx++)
                {
                    string sel = "spinotti autoforanti SBD Ø" + spinottiAlu[ndx][0].ToString() + " x " + spinottiAlu[ndx][1].ToString();
                    valori.Add(sel);
                }
            }
            return valori;
        }

        #endregion

        #region genera XML

        /// <summary>
        /// XmlNode PG da visualizzare in Termite con tutti i riferimenti ai DGW + xArchivio
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public System.Xml.XmlNode xml_PG(ref System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlNode xCnode;
            XmlNode xNode, xxNode;
            // The root takes its id from sigla and its name from nome; reading nome here stores a
            // generated name in _nome if it was empty.
            xxNode = xDoc.CreateElement("stallaAlu");
            ((XmlElement)xxNode).SetAttribute("liv", "0"); ((XmlElement)xxNode).SetAttribute("caption", "staffa Alu");
            ((XmlElement)xxNode).SetAttribute("tv", "1");
            ((XmlElement)xxNode).SetAttribute("id", sigla);
            ((XmlElement)xxNode).SetAttribute("name", nome);
            // Each group element carries liv, caption and pg attributes; each child carries pg,
            // caption, descr and, for numbers, format.
            xNode = xDoc.CreateElement("dg");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "dati staffa");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            xCnode = xDoc.CreateElement("id");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "id"); ((XmlElement)xCnode).SetAttribute("descr", "identificativo univoco nel database");
            xCnode.InnerText = sigla;
            xCnode = xDoc.CreateElement("nome");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "nome"); ((XmlElement)xCnode).SetAttribute("descr", "nome");
            xCnode.InnerText = nome;
            xCnode = xDoc.CreateElement("descrizione");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "descrizione"); ((XmlElement)xCnode).SetAttribute("descr", "descrizione");
            xCnode.InnerText = descrizione;
            xCnode = xDoc.CreateElement("tipo");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "tipo"); ((XmlElement)xCnode).SetAttribute("descr", "tipo di staffa");
            ((XmlElement)xCnode).SetAttribute("options", "Alumini|Alumidi senza fori|Alumidi con fori|Alumaxi");
            xCnode.InnerText = tipo;
            xCnode = xDoc.CreateElement("produttore");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "produttore"); ((XmlElement)xCnode).SetAttribute("descr", "produttore");
            xCnode.InnerText = produttore;
            xCnode = xDoc.CreateElement("produttore_codice");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "codice"); ((XmlElement)xCnode).SetAttribute("descr", "codice identificativo come da scheda produttore");
            xCnode.InnerText = produttore_codice;
            xCnode = xDoc.CreateElement("sigla");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "sigla"); ((XmlElement)xCnode).SetAttribute("descr", "sigla");
            xCnode.InnerText = sigla;

            /// geometria
            xNode = xDoc.CreateElement("geometria");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "geometria");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            xCnode = xDoc.CreateElement("H");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "H [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "altezza della staffa in mm");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            // Numbers are written with double.ToString in the current culture.
            xCnode.InnerText = H.ToString();
            xCnode = xDoc.CreateElement("La");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "La [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "larghezza ala in mm");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = La.ToString();
            xCnode = xDoc.CreateElement("Lb");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Lb [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "lunghezza anima in mm");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = Lb.ToString();
            xCnode = xDoc.CreateElement("s");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "s [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "spessore in mm");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = s.ToString();
            xCnode = xDoc.CreateElement("Ht_min");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Ht,min [mm]"); 
            ((XmlElement)xCnode).SetAttribute("descr", "altezza minima delle travi");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = Ht_min.ToString();
            xCnode = xDoc.CreateElement("Bnt_min");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Bnt,min [mm]");
            ((XmlElement)xCnode).SetAttribute("descr", "larghezza minima trave secondaria per disposizione con 1 staffa.\n Per 2 staffe la larghezza minima viene calcolata in automatico"); ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = Bnt_min.ToString();
            ///spinotto
            xNode = xDoc.CreateElement("spinotto");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "spinotti");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            xCnode = xDoc.CreateElement("spinotto_descrizione");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "descrizione"); ((XmlElement)xCnode).SetAttribute("descr", "descrizione spinotto");
            xCnode.InnerText = spinotto.descrizione;
            xCnode = xDoc.CreateElement("spinotto_d");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "d [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "diametro spinotti");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = spinotto.d.ToString();
            xCnode = xDoc.CreateElement("spinotto_L");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "L [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "lunghezza minima spinotti");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = spinotto.L.ToString();
            // The count elements are written only when the arrays are long enough; shorter arrays
            // simply leave them out.
            if (this.spinotto_num.Length > 0)
            {
                xCnode = xDoc.CreateElement("spinotto_num_0");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "num,parz"); 
                ((XmlElement)xCnode).SetAttribute("descr", "numero di spinotti per connessione parziale");
                ((XmlElement)xCnode).SetAttribute("format", "int");
                xCnode.InnerText = spinotto_num[0].ToString();
            }
            if (this.spinotto_num.Length > 1)
            {
                xCnode = xDoc.CreateElement("spinotto_num_1");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "num,tot"); 
                ((XmlElement)xCnode).SetAttribute("descr", "numero di spinotti per connessione totale");
                ((XmlElement)xCnode).SetAttribute("format", "int");
                xCnode.InnerText = spinotto_num[1].ToString();
            }
            xCnode = xDoc.CreateElement("spinotto_foratura_d");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "d fori anima [mm]");
             ((XmlElement)xCnode).SetAttribute("descr", "diametro fori anima (spinotti): 0 = staffa senza fori per spinotti autoforanti");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = spinotto.foratura.d.ToString();
            /// connettore ala legno-legno
            xNode = xDoc.CreateElement("connettore_ala");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "connettore ala legno-legno");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            xCnode = xDoc.CreateElement("connettore_ala_descrizione");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "descrizione"); 
            ((XmlElement)xCnode).SetAttribute("descr", "descrizione connettore ala per connessione legno-legno: viti speciali o chiodi anker");
            xCnode.InnerText = connettore_ala.descrizione;
            xCnode = xDoc.CreateElement("connettore_ala_d");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "d [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "diametro connettore ala");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = connettore_ala.d.ToString();
            xCnode = xDoc.CreateElement("connettore_ala_L");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "L [mm]"); ((XmlElement)xCnode).SetAttribute("descr", "lunghezza connettore ala");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = connettore_ala.L.ToString();
            if (this.connettore_ala_num.Length > 0)
            {
                xCnode = xDoc.CreateElement("connettore_ala_num_0");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "num,parz");
                 ((XmlElement)xCnode).SetAttribute("descr", "numero di connettori per connessione parziale");
                ((XmlElement)xCnode).SetAttribute("format", "int");
                xCnode.InnerText = connettore_ala_num[0].ToString();
            }
            if (this.connettore_ala_num.Length > 1)
            {
                xCnode = xDoc.CreateElement("connettore_ala_num_1");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "num,tot"); 
                ((XmlElement)xCnode).SetAttribute("descr", "numero di connettori per connessione totale");
                ((XmlElement)xCnode).SetAttribute("format", "int");
                xCnode.InnerText = connettore_ala_num[1].ToString();
            }
            xCnode = xDoc.CreateElement("connettore_ala_foratura_d");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "d fori ala [mm]");
            ((XmlElement)xCnode).SetAttribute("descr", "diametro fori piccoli ala per connessione legno-legno");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = connettore_ala.foratura.d.ToString();
            /// ancorante e tassello legno-c.a: non disponibile per alumini
            xNode = xDoc.CreateElement("ancoranti_tasselli");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "ancoranti/tasselli legno-c.a.");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            // When tipo contains "mini" in lower case, the anchor group is kept but marked pg 0
            // and gets no children.
            if (tipo.ToLower().Contains("mini"))
            {
                    ((XmlElement)xNode).SetAttribute("pg", "0");
            }
            else
            {
                // The anchor entries read index 0 and 1 of the anchor arrays inside a try with an
                // empty catch. A shorter array stops the remaining entries, while entries already
                // appended stay.
                try
                {
                    xCnode = xDoc.CreateElement("ancoranti");
                    xNode.AppendChild(xCnode);
                    System.Xml.XmlNode xCCnode = xDoc.CreateElement("ancorante_0_descr");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "tipo"); 
                    ((XmlElement)xCCnode).SetAttribute("descr", "descrizione ancorante per connessione legno-c.a.");
                    xCCnode.InnerText = ancoranti_descr[0];
                    xCCnode = xDoc.CreateElement("ancorante_0_d");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "d [mm]"); ((XmlElement)xCCnode).SetAttribute("descr", "diametro ancorante per connessione legno-c.a.");
                    ((XmlElement)xCCnode).SetAttribute("format", "db");
                    xCCnode.InnerText = ancoranti_d[0].ToString();
                    xCCnode = xDoc.CreateElement("ancorante_0_L");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "L [mm]"); ((XmlElement)xCCnode).SetAttribute("descr", "lunghezza ancorante per connessione legno-c.a.");
                    ((XmlElement)xCCnode).SetAttribute("format", "db");
                    xCCnode.InnerText = ancoranti_L[0].ToString();
                    xCCnode = xDoc.CreateElement("ancorante_0_num");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "L [mm]");
                    ((XmlElement)xCCnode).SetAttribute("descr", "numero ancoranti per connessione legno-c.a.");
                    ((XmlElement)xCCnode).SetAttribute("format", "db");
                    xCCnode.InnerText = ancoranti_num[0].ToString();
                    xCnode = xDoc.CreateElement("tasselli");
                    xNode.AppendChild(xCnode);
                    xCCnode = xDoc.CreateElement("ancorante_1_descr");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "tipo"); 
                    ((XmlElement)xCCnode).SetAttribute("descr", "descrizione ancorante per connessione legno-c.a.");
                    xCCnode.InnerText = ancoranti_descr[1];
                    xCCnode = xDoc.CreateElement("ancorante_1_d");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "d [mm]"); ((XmlElement)xCCnode).SetAttribute("descr", "diametro ancorante per connessione legno-c.a.");
                    ((XmlElement)xCCnode).SetAttribute("format", "db");
                    xCCnode.InnerText = ancoranti_d[1].ToString();
                    xCCnode = xDoc.CreateElement("ancorante_1_L");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "L [mm]"); ((XmlElement)xCCnode).SetAttribute("descr", "lunghezza ancorante per connessione legno-c.a.");
                    ((XmlElement)xCCnode).SetAttribute("format", "db");
                    xCCnode.InnerText = ancoranti_L[1].ToString();
                    xCCnode = xDoc.CreateElement("ancorante_1_num");
                    xCnode.AppendChild(xCCnode);
                    ((XmlElement)xCCnode).SetAttribute("pg", "1"); ((XmlElement)xCCnode).SetAttribute("caption", "L [mm]"); ((XmlElement)xCCnode).SetAttribute("descr", "numero ancoranti per connessione legno-c.a.");
                    ((XmlElement)xCCnode).SetAttribute("format", "db");
                    xCCnode.InnerText = ancoranti_num[1].ToString();
                }
                catch
                {
                }
                xCnode = xDoc.CreateElement("ancorante_foro_d");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "d fori grandi [mm]");
                   ((XmlElement)xCnode).SetAttribute("descr", "diametro fori grandi ala per connessione legno-c.a.");
                ((XmlElement)xCnode).SetAttribute("format", "db");
                xCnode.InnerText = ancorante_foro_d.ToString();
            }
            ///resistenze
            xNode = xDoc.CreateElement("resistenze");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "resistenze legno-legno");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            xCnode = xDoc.CreateElement("Rk_parz");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Rk,parz [kN]");
            ((XmlElement)xCnode).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-legno e chiodatura parziale");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            // The values come from the selected flange connector's row of Rk_arr: column 0 for
            // partial and column 1 for total nailing.
            xCnode.InnerText = Rk_arr[connettore_ala.numero, 0].ToString();
            xCnode = xDoc.CreateElement("Rk_tot");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Rk,tot [kN]");
            ((XmlElement)xCnode).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-legno e chiodatura totale");
            ((XmlElement)xCnode).SetAttribute("format", "db");
            xCnode.InnerText = Rk_arr[connettore_ala.numero, 1].ToString();
            /// *resistenze per collegamenti legno-c.a.
            if (this.Rk_ca.Length > 1)
            {
                xNode = xDoc.CreateElement("resistenze");
                xxNode.AppendChild(xNode);
                ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "resistenze legno-c.a.");
                ((XmlElement)xNode).SetAttribute("pg", "1");
                xCnode = xDoc.CreateElement("Rk_ca_0");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Rk,parz [kN]");
                ((XmlElement)xCnode).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-c.a. e chiodatura parziale");
                ((XmlElement)xCnode).SetAttribute("format", "db");
                xCnode.InnerText = Rk_ca[0].ToString();
                xCnode = xDoc.CreateElement("Rk_tot");
                xNode.AppendChild(xCnode);
                ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "Rk,tot [kN]");
                ((XmlElement)xCnode).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-c.a. e chiodatura totale");
                ((XmlElement)xCnode).SetAttribute("format", "db");
                xCnode.InnerText = Rk_ca[1].ToString();
            }
            /// *prescrizioni
            xNode = xDoc.CreateElement("prescrizioni");
            xxNode.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("liv", "0"); ((XmlElement)xNode).SetAttribute("caption", "prescrizioni e note");
            ((XmlElement)xNode).SetAttribute("pg", "1");
            // Prescriptions are written under an element named id, the same name as the first
            // child of the dg group.
            xCnode = xDoc.CreateElement("id");
            xNode.AppendChild(xCnode);
            ((XmlElement)xCnode).SetAttribute("pg", "1"); ((XmlElement)xCnode).SetAttribute("caption", "prescrizioni"); ((XmlElement)xCnode).SetAttribute("descr", "prescrizioni");
            xCnode.InnerText = prescrizioni;
            
            return xxNode;
        }
        /// <summary>
        /// assegna a xArchivio il elemento xml dell'archivio con il corrispondente archivio_id
        /// </summary>
        public void xml_assegna_xArchivio(string fileArchivio, string archivioID)
        {
            ///*se non definito, recupero l'archivio_id
            if (archivioID == "") { archivioID = this.archivio_id; }
            /// *alternativamente l'elemento a cui puntare non è definto,
            /// quindi manca un collegamento
            if (archivioID == "") { xArchivio = null; }
        }
        /// <summary>
        /// XmlNode contenente tutti gli elementi della classe da memorizzare in un XML
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
        {
            /// *XmlNode  : carica i dati dalla classe
            System.Xml.XmlNode xNStaffaAlu, xNode;
            string s = "";
            // Builds a StaffaAlu element with child groups dati_generali, geometria, chiodatura,
            // resistenze, dati_connettori, the three connector nodes, distanze and an optional
            // xStaffaArchivio; xml_read looks for these same group names.
            xNStaffaAlu = xDoc.CreateElement("StaffaAlu");
            xNode = xDoc.CreateElement("dati_generali");
            ((XmlElement)xNode).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xNode).SetAttribute("archivio_id", this.archivio_id.ToString());
            // Attributes set after AppendChild still land in the tree, because the appended node
            // is the same object.
            xNStaffaAlu.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("release", this.release.ToString());
            ((XmlElement)xNode).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xNode).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xNode).SetAttribute("nome", this.nome);
            ((XmlElement)xNode).SetAttribute("tipo", this.tipo);
            ((XmlElement)xNode).SetAttribute("con_fori", this.con_fori.ToString());
            ((XmlElement)xNode).SetAttribute("ntipo", this.ntipo.ToString());
            ((XmlElement)xNode).SetAttribute("sigla", this.sigla);
            ((XmlElement)xNode).SetAttribute("produttore", this.produttore);
            ((XmlElement)xNode).SetAttribute("produttore_codice", this.produttore_codice);
            ((XmlElement)xNode).SetAttribute("esiste", this.esiste.ToString());
            ((XmlElement)xNode).SetAttribute("tv", this.tv.ToString());
            ((XmlElement)xNode).SetAttribute("tag", this.tag);
            ((XmlElement)xNode).SetAttribute("prescrizioni", this.prescrizioni);
            /// *geometria
            xNode = xDoc.CreateElement("geometria");
            xNStaffaAlu.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("s", this.s.ToString());
            ((XmlElement)xNode).SetAttribute("H", this.H.ToString());
            ((XmlElement)xNode).SetAttribute("La", this.La.ToString());
            ((XmlElement)xNode).SetAttribute("Lb", this.Lb.ToString());
            ((XmlElement)xNode).SetAttribute("Bnt_min", this.Bnt_min.ToString());
            ((XmlElement)xNode).SetAttribute("Ht_min", this.Ht_min.ToString());
            ((XmlElement)xNode).SetAttribute("smusso_alfa", this.smusso_alfa.ToString());
            ((XmlElement)xNode).SetAttribute("smusso_h", this.smusso_h.ToString());
            ((XmlElement)xNode).SetAttribute("anima_alfa", this.anima_alfa.ToString());
            ((XmlElement)xNode).SetAttribute("alfa_fibre_portante", this.alfa_fibre_portante.ToString());
            ((XmlElement)xNode).SetAttribute("alfa_trave_portata", this.alfa_trave_portata.ToString());
            ((XmlElement)xNode).SetAttribute("numero_staffe", this.numero_staffe.ToString());
            ((XmlElement)xNode).SetAttribute("dist_staffe", this.dist_staffe.ToString());
            ((XmlElement)xNode).SetAttribute("ancorante_foro_d", this.ancorante_foro_d.ToString());
            /// *chiodatura
            xNode = xDoc.CreateElement("chiodatura");
            // String arrays are joined with '|' through Array_to_string, and xml_read splits them
            // on '|' again.
            xNStaffaAlu.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("tipi_connettori_ala", clFunctionsGen.Array_to_string(this.tipi_connettori_ala, "string", "|", 1));
            ((XmlElement)xNode).SetAttribute("tipi_spinotti", clFunctionsGen.Array_to_string(this.tipi_spinotti, "string", "|", 1));
            ((XmlElement)xNode).SetAttribute("spinotto_tv", this.spinotto.tv.ToString());
             ((XmlElement)xNode).SetAttribute("chiodatura", this.chiodatura.ToString());
            /// *tipi di collegamento
            ((XmlElement)xNode).SetAttribute("tipo_collegamento", this.tipo_collegamento.ToString());
            ((XmlElement)xNode).SetAttribute("tipi_ancoranti", clFunctionsGen.Array_to_string(this.tipi_ancoranti, "string", "|", 1));
            /// *memorizzo resistenze
            xNode = xDoc.CreateElement("resistenze");
            // Two-dimensional arrays are written with dimension argument 2; xml_read parses them
            // with Array_db_from_str_2 using '|' and '-'.
            xNStaffaAlu.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("zulV_arr", clFunctionsGen.Array_to_string(this.zulV_arr, "double", "|", 1));
            ((XmlElement)xNode).SetAttribute("Rk_arr", clFunctionsGen.Array_to_string(this.Rk_arr, "double", "|", 2));
            ((XmlElement)xNode).SetAttribute("zulV_ca", clFunctionsGen.Array_to_string(this.zulV_ca, "double", "|", 1));
            ((XmlElement)xNode).SetAttribute("Rk_ca", clFunctionsGen.Array_to_string(this.Rk_ca, "double", "|", 1));
            s = clFunctionsGen.Array_to_string(this.Rk_arr_alfa, "double", "|", 2);
            ((XmlElement)xNode).SetAttribute("Rk_arr_alfa", s);
            ((XmlElement)xNode).SetAttribute("zulV", zulV().ToString());
            ((XmlElement)xNode).SetAttribute("Fax_k", clFunctionsGen.Array_to_string(this.Fax_k, "double", "|", 2));
            ((XmlElement)xNode).SetAttribute("Rk_lat_alu", this.Rk_lat_alu.ToString());
            ((XmlElement)xNode).SetAttribute("Rk_lat_beam", this.Rk_lat_beam.ToString());
            ((XmlElement)xNode).SetAttribute("gM_alu", this.gM_alu.ToString());
            ((XmlElement)xNode).SetAttribute("sNF_tipo", this.spinotti_NF_tipo.ToString());
            ((XmlElement)xNode).SetAttribute("sNF_num", this.spinotti_NF_num.ToString());
            ((XmlElement)xNode).SetAttribute("sNF_a2", this.spinotti_NF_a2.ToString());
            /// *memorizzo dati connettori a passo di 15 cm
            xNode = xDoc.CreateElement("dati_connettori");
            xNStaffaAlu.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("connettore_ala_num", clFunctionsGen.Array_to_string(this.ancoranti_num, "int", "|", 1));
            ((XmlElement)xNode).SetAttribute("ancorante_tipo", this.ancorante_tipo.ToString());
            ((XmlElement)xNode).SetAttribute("ancoranti_descr", clFunctionsGen.Array_to_string(this.ancoranti_descr, "string", "|", 1));
            ((XmlElement)xNode).SetAttribute("ancoranti_num", clFunctionsGen.Array_to_string(this.ancoranti_num, "int", "|", 1));
            ((XmlElement)xNode).SetAttribute("ancoranti_d", clFunctionsGen.Array_to_string(this.ancoranti_d, "double", "|", 1));
            ((XmlElement)xNode).SetAttribute("ancoranti_L", clFunctionsGen.Array_to_string(this.ancoranti_L, "double", "|", 1));
           ((XmlElement)xNode).SetAttribute("spinotto_descr", this.spinotto.descrizione);
            ((XmlElement)xNode).SetAttribute("spinotto_num", clFunctionsGen.Array_to_string(this.spinotto_num, "int", "|", 1));
            xNode = xDoc.CreateElement("connettore_ala");
            // The connector nodes come from each object's own xml_write. xml_read finds them by
            // name and, failing that, by position among connettore children, in the same order as
            // appended here.
            xNStaffaAlu.AppendChild(this.connettore_ala.xml_write(ref xDoc));
            xNode = xDoc.CreateElement("spinotto");
            xNStaffaAlu.AppendChild(this.spinotto.xml_write(ref xDoc));
            xNode = xDoc.CreateElement("ancorante");
            xNStaffaAlu.AppendChild(this.ancorante.xml_write(ref xDoc));
            xNode = xDoc.CreateElement("distanze");
            xNStaffaAlu.AppendChild(xNode);
            ((XmlElement)xNode).SetAttribute("aA", aA.ToString());
            ((XmlElement)xNode).SetAttribute("aB", aB.ToString());
            ((XmlElement)xNode).SetAttribute("a2", a2.ToString());
            ((XmlElement)xNode).SetAttribute("a4t", a4t.ToString());
            ((XmlElement)xNode).SetAttribute("a4c", a4c.ToString());
            ((XmlElement)xNode).SetAttribute("a3t", a3t.ToString());
            ((XmlElement)xNode).SetAttribute("a_s", a_s.ToString());
            ((XmlElement)xNode).SetAttribute("aL", aL.ToString());
            ((XmlElement)xNode).SetAttribute("aM", aM.ToString());
            // The archive content is copied rather than referenced: InnerText is set and then
            // replaced by InnerXml, so the new element ends up with the source's child markup.
            if (xStaffaArchivio != null)
            {
                xNode = xDoc.CreateElement("xStaffaArchivio");
                xNStaffaAlu.AppendChild(xNode);
                xNode.InnerText = xStaffaArchivio.InnerText;
                xNode.InnerXml = xStaffaArchivio.InnerXml;
            }


            return xNStaffaAlu;
        }
        /// <summary>
        /// legge l'xml e restituisce una lista di stringhe con eventuali errori in fase di lettura
        /// </summary>
        /// <param name="xN"></param>
        /// <returns></returns>
        public List<string> xml_read(System.Xml.XmlNode xN)
        {
            string s = "";
            List<string> errori = new List<string>();
            XmlNode xNode;
            /// *XmlNode  : carica i dati dalla classe
            xNode = xN.SelectSingleNode("dati_generali");
            if (xNode == null) { xNode = xN; }
            // Every attribute is optional; a parse error adds a message and keeps the current
            // field value.
            if (xNode.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception err1)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err1.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("archivio_id") != null)
            {
                try
                {
                    this.archivio_id = xNode.Attributes.GetNamedItem("archivio_id").Value;
                }
                catch (Exception)
                {
                }
            }
            if (xNode.Attributes.GetNamedItem("descrizione") != null)
            {
                try { this.descrizione = xNode.Attributes.GetNamedItem("descrizione").Value; }
                catch (Exception err2)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err2.Message);
                }
            }
            // A missing release becomes 0, which makes Rk_calcola use the H tables for ntipo below
            // 3.
            if (xNode.Attributes.GetNamedItem("release") != null)
            {
                try
                {
                    this.release = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("release").Value);
                }
                catch (Exception) { }
            }
            else
            {
                this.release = 0;
            }
            if (xNode.Attributes.GetNamedItem("tipo") != null)
            {
                try { this.tipo = xNode.Attributes.GetNamedItem("tipo").Value; }
                catch (Exception err3)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err3.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("con_fori") != null)
            {
                try { this.con_fori = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("con_fori").Value); }
                catch (Exception err4)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err4.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("ntipo") != null)
            {
                try { this.ntipo = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("ntipo").Value); }
                catch (Exception err5)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err5.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("nome") != null)
            {
                // nome and sigla are assigned through their setters; a loaded sigla is then
                // returned as is instead of being composed.
                try { this.nome = xNode.Attributes.GetNamedItem("nome").Value; }
                catch (Exception err6)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err6.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("sigla") != null)
            {
                try { this.sigla = xNode.Attributes.GetNamedItem("sigla").Value; }
                catch (Exception err7)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err7.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("produttore") != null)
            {
                try { this.produttore = xNode.Attributes.GetNamedItem("produttore").Value; }
                catch (Exception err8)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err8.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("produttore_codice") != null)
            {
                try { this.produttore_codice = xNode.Attributes.GetNamedItem("produttore_codice").Value; }
                catch (Exception err9)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err9.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("prescrizioni") != null)
            {
                try { this.prescrizioni = xNode.Attributes.GetNamedItem("prescrizioni").Value; }
                catch (Exception err10)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err10.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("tag") != null)
            {
                try { this.tag = xNode.Attributes.GetNamedItem("tag").Value; }
                catch (Exception err11)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err11.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("esiste") != null)
            {
                try { this.esiste = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("esiste").Value); }
                catch (Exception err12)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err12.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("tv") != null)
            {
                try { this.tv = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("tv").Value); }
                catch (Exception err13)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err13.Message);
                }
            }


            /// *geometria
            xNode = xN.SelectSingleNode("geometria");
            // Same fallback to the root node as for dati_generali.
            if (xNode == null) { xNode = xN; }
            if (xNode.Attributes.GetNamedItem("s") != null)
            {
                try { this.s = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("s").Value); }
                catch (Exception err14)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err14.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("H") != null)
            {
                try { this.H = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("H").Value); }
                catch (Exception err15)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err15.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("La") != null)
            {
                try { this.La = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("La").Value); }
                catch (Exception err16)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err16.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("Lb") != null)
            {
                try { this.Lb = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("Lb").Value); }
                catch (Exception err17)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err17.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("Bnt_min") != null)
            {
                try { this.Bnt_min = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("Bnt_min").Value); }
                catch (Exception err18)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err18.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("Ht_min") != null)
            {
                try { this.Ht_min = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("Ht_min").Value); }
                catch (Exception err19)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err19.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("smusso_alfa") != null)
            {
                try { this.smusso_alfa = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("smusso_alfa").Value); }
                catch (Exception err20)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err20.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("smusso_h") != null)
            {
                try { this.smusso_h = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("smusso_h").Value); }
                catch (Exception err21)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err21.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("anima_alfa") != null)
            {
                try { this.anima_alfa = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("anima_alfa").Value); }
                catch (Exception err22)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err22.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("alfa_fibre_portante") != null)
            {
                // Errors in the angle attributes are ignored without a message.
                try { this.alfa_fibre_portante = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("alfa_fibre_portante").Value); }
                catch (Exception) { }
            }
            if (xNode.Attributes.GetNamedItem("alfa_trave_portata") != null)
            {
                try { this.alfa_trave_portata = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("alfa_trave_portata").Value); }
                catch (Exception) { }
            }            
            if (xNode.Attributes.GetNamedItem("numero_staffe") != null)
            {
                try { this.numero_staffe = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("numero_staffe").Value); }
                catch (Exception err23)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err23.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("dist_staffe") != null)
            {
                try { this.dist_staffe = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("dist_staffe").Value); }
                catch (Exception err24)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err24.Message);
                }
            }
            if (xNode.Attributes.GetNamedItem("ancorante_foro_d") != null)
            {
                try { this.ancorante_foro_d = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("ancorante_foro_d").Value); }
                catch (Exception err25)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err25.Message);
                }
            }
            /// *chiodatura
            xNode = xN.SelectSingleNode("chiodatura");
            // chiodatura and resistenze have no fallback to xN; a missing group only adds a
            // message.
            if (xNode == null)
            {
                errori.Add("Impossibile caricare correttamente i dati della staffa.\n Mancano i dati della chiodatura");
            }
            else
            {
                if (xNode.Attributes.GetNamedItem("tipi_connettori_ala") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("tipi_connettori_ala").Value;
                        // Splits on '|'; an empty attribute yields a one-entry array holding an
                        // empty string.
                        this.tipi_connettori_ala = s.Split('|');
                    }
                    catch (Exception err26)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err26.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("tipi_spinotti") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("tipi_spinotti").Value;
                        this.tipi_spinotti = s.Split('|');
                    }
                    catch (Exception err27)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err27.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("spinotto_tv") != null)
                {
                    // The spinotto.tv set here is carried over when spinotto is replaced further
                    // down.
                    try { s = xNode.Attributes.GetNamedItem("spinotto_tv").Value; this.spinotto.tv = clFunctionsGen.func_converti_string_to_int(s); }
                    catch (Exception) { }
                }
                if (xNode.Attributes.GetNamedItem("chiodatura") != null)
                {
                    try { this.chiodatura = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("chiodatura").Value); }
                    catch (Exception err28)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err28.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("tipo_collegamento") != null)
                {
                    try { this.tipo_collegamento = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("tipo_collegamento").Value); }
                    catch (Exception err29)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err29.Message);
                    }
                }                
                if (xNode.Attributes.GetNamedItem("tipi_ancoranti") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("tipi_ancoranti").Value;
                        this.tipi_ancoranti = s.Split('|');
                    }
                    catch (Exception err30)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err30.Message);
                    }
                }
            }
            /// *resistenze
            xNode = xN.SelectSingleNode("resistenze");
            if (xNode == null)
            {
                errori.Add("Impossibile caricare correttamente i dati della staffa.\n Mancano i dati della resistenza:\n verranno ricalcolati in automatico");
            }
            else
            {
                if (xNode.Attributes.GetNamedItem("Rk_arr") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("Rk_arr").Value;
                        // A column count other than 2 calls StaffaAlu_imposta_Rk_arr and adds a
                        // warning.
                        this.Rk_arr = clFunctionsGen.Array_db_from_str_2(s, new char[] { '|' }, new char[] { '-' }, false);
                    /// *controllo che ci siano 2 elementi x connettore
                    if (Rk_arr.GetLength(1) != 2)
                        {
                            clFunctionsGen.StaffaAlu_imposta_Rk_arr(this);
                            errori.Add("Verificare i dati della staffa: resistenze <> 2");
                        }
                    }
                    catch (Exception err32)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err32.Message);
                    }
                }
                else
                {
                    // A missing attribute also calls StaffaAlu_imposta_Rk_arr.
                    clFunctionsGen.StaffaAlu_imposta_Rk_arr(this);
                }
                if (xNode.Attributes.GetNamedItem("Rk_arr_alfa") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("Rk_arr_alfa").Value;
                        this.Rk_arr_alfa = clFunctionsGen.Array_db_from_str_2(s, new char[] { '|' }, new char[] { '-' }, false);
                        /// *controllo che ci siano 2 elementi x connettore
                        if (Rk_arr_alfa.GetLength(0) != 2 || Rk_arr_alfa.GetLength(1)!=2)
                        {
                            clFunctionsGen.StaffaAlu_imposta_Rk_arr(this);
                            errori.Add("Verificare i dati della staffa: resistenze <> 2");
                        }
                    }
                    catch (Exception) { }
                }
                else 
                { 
                clFunctionsGen.StaffaAlu_imposta_Rk_arr(this); 
                }
                if (xNode.Attributes.GetNamedItem("Rk_ca") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("Rk_ca").Value;
                        this.Rk_ca = clFunctionsGen.Array_db_from_str(s, new char[] { '|' }, false);
                        if (Rk_arr.GetLength(1) != 2) { clFunctionsGen.StaffaAlu_imposta_Rk_arr(this); }
                    }
                    catch (Exception err34)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err34.Message);
                    }
                }
                else
                {
                    clFunctionsGen.StaffaAlu_imposta_Rk_arr(this);
                }
                
                if (xNode.Attributes.GetNamedItem("Fax_k") != null)
                {
                    try
                    {
                        s = xNode.Attributes.GetNamedItem("Fax_k").Value;
                        this.Fax_k = clFunctionsGen.Array_db_from_str(s, new char[] { '|' }, false);
                        // A Fax_k length other than 2 calls the helper as well.
                        if (Fax_k.Length != 2) { clFunctionsGen.StaffaAlu_imposta_Rk_arr(this); }
                    }
                    catch (Exception err35)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err35.Message);
                    }
                }
                else
                {
                    clFunctionsGen.StaffaAlu_imposta_Rk_arr(this);
                }
                if (xNode.Attributes.GetNamedItem("gM_alu") != null)
                {
                    this.gM_alu = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("gM_alu").Value);
                }
                // A gM_alu of zero or less falls back to 1.25, and negative lateral values below
                // are raised to 0.
                if (this.gM_alu <= 0) { gM_alu = 1.25; }
                if (xNode.Attributes.GetNamedItem("Rk_lat_alu") != null)
                {
                    this.Rk_lat_alu = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("Rk_lat_alu").Value);
                }
                if (this.Rk_lat_alu < 0) { this.Rk_lat_alu = 0; }
                if (xNode.Attributes.GetNamedItem("Rk_lat_beam") != null)
                {
                    this.Rk_lat_beam = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("Rk_lat_beam").Value);
                }
                if (this.Rk_lat_beam < 0) { Rk_lat_beam = 0; }
                if (xNode.Attributes.GetNamedItem("sNF_a2") != null)
                {
                    try
                    {
                        this.spinotti_NF_a2 = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("sNF_a2").Value);
                    }
                    catch (Exception) { }
                }
                if (xNode.Attributes.GetNamedItem("sNF_tipo") != null)
                {
                    try
                    {
                        // The self-drilling dowel settings load without any message on error.
                        this.spinotti_NF_tipo = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("sNF_tipo").Value);
                    }
                    catch (Exception) { }
                }
                if (xNode.Attributes.GetNamedItem("sNF_num") != null)
                {
                    try
                    {
                        this.spinotti_NF_num = clFunctionsGen.func_converti_string_to_int(xNode.Attributes.GetNamedItem("sNF_num").Value);
                    }
                    catch (Exception) { }
                }

            }
            /// *distanze
            xNode = xN.SelectSingleNode("distanze");
            // Distances are optional; a missing group only adds a message.
            if (xNode != null)
            {
                if (xNode.Attributes.GetNamedItem("aA") != null)
                {
                    try { this.aA = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("aA").Value); }
                    catch (Exception err36)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err36.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("aB") != null)
                {
                    try { this.aB = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("aB").Value); }
                    catch (Exception err37)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err37.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("a2") != null)
                {
                    try { this.a2 = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("a2").Value); }
                    catch (Exception err38)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err38.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("a4t") != null)
                {
                    try { this.a4t = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("a4t").Value); }
                    catch (Exception err39)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err39.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("a4c") != null)
                {
                    try { this.a4c = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("a4c").Value); }
                    catch (Exception err40)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err40.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("a3t") != null)
                {
                    try { this.a3t = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("a3t").Value); }
                    catch (Exception err41)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err41.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("a_s") != null)
                {
                    try { this.a_s = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("a_s").Value); }
                    catch (Exception err42)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err42.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("aL") != null)
                {
                    try { this.aL = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("aL").Value); }
                    catch (Exception err43)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err43.Message);
                    }
                }
                if (xNode.Attributes.GetNamedItem("aM") != null)
                {
                    try { this.aM = clFunctionsGen.func_converti_string_to_db(xNode.Attributes.GetNamedItem("aM").Value); }
                    catch (Exception err44)
                    {
                        errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + err44.Message);
                    }
                }
            }
            else
            {
                errori.Add("Impossibile leggere i dati delle distanza");
            }
             /// *xPiastre
            xNode = xN.SelectSingleNode("bloccoP");
            // The plate block is only checked for presence; nothing is read from it.
            if (xNode == null)
            {
                errori.Add("Impossibile leggere i dati del blocco piastre");
            }
            /// *connettore ala
            xNode = xN.SelectSingleNode("connettore_ala");
            // Connector nodes are found by name, or else by position among connettore children:
            // the first for the flange fastener and the second for the dowel.
            if (xNode == null && (xN.SelectNodes("connettore").Count > 0))
            {
                xNode = xN.SelectNodes("connettore")[0];
            }
            if (xNode != null)
            {
                connettore_ala = new clConnettore();
                connettore_ala.xml_read(xNode);
            }
            /// *spinotto anima
            xNode = xN.SelectSingleNode("spinotto");
            if (xNode == null && (xN.SelectNodes("connettore").Count > 1))
            {
                xNode = xN.SelectNodes("connettore")[1];
            }
            if (xNode != null)
            {
                // tv survives the replacement of spinotto by a new instance.
                int i = spinotto.tv;
                spinotto = new clConnettore();
                spinotto.xml_read(xNode);
                spinotto.tv = i;
            }
            else
            {
                errori.Add("Impossibile leggere i dati dello spinotto");
            }
            /// *ancorante e tassello
            xNode = xN.SelectSingleNode("ancorante");
            // A missing ancorante node falls back to a tirafondo node.
            if (xNode == null && (xN.SelectSingleNode("tirafondo") != null))
            {
                xNode = xN.SelectSingleNode("tirafondo");
            }
            if (xNode!= null)
            {
                ancorante = new clTirafondo();
                ancorante.xml_read(xNode);
            }
            else

            {
                errori.Add("Impossibile leggere i dati dell'ancorante");
            }
            // Keeps a reference into the source document, or null when the element is absent.
            xStaffaArchivio = xN.SelectSingleNode("xStaffaArchivio");

            ///* do valori di default per le variabili
            if (Rk_arr == null) { Rk_arr = new double[2, 2]; }
            // The final size checks replace short arrays with zero arrays and discard their loaded
            // values. Example: a 3 by 1 Rk_arr becomes 2 by 2 zeros. Rk_arr_alfa must be exactly 2
            // by 2.
            if (Rk_arr.GetLength(0) < 2) { Rk_arr = new double[2,2] ; }
            if (Rk_arr.GetLength(1) < 2) { Rk_arr = new double[2, 2]; }
            if (Rk_ca == null) { Rk_ca = new double[2]; }
            if (Rk_ca.Length < 2) { Rk_ca = new double[2]; }
            if (Fax_k == null) { Fax_k=new double[2]; }
            if (Fax_k.Length < 2) { Fax_k = new double[2]; }
            if (Rk_arr_alfa == null) { Rk_arr_alfa = new double[2,2]; }
            if (Rk_arr_alfa.GetLength(0) != 2) { Rk_arr_alfa = new double[2, 2]; }
            if (Rk_arr_alfa.GetLength(1) != 2) { Rk_arr_alfa = new double[2, 2]; }
            return errori;
        }
        #endregion
    }
}
