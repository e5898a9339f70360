/*
 * Models an aluminium bracket as a mutable data record: geometry in millimetres, per-nailing and
 * per-anchor Rk and zulV capacity arrays, connector data and minimum spacing distances. Rk and
 * zulV each pick one array entry using tipo_collegamento together with chiodatura or
 * tipo_ancorante, so those indices must stay within the two-element arrays. xml_PG turns the
 * record into a detached tree of captioned, described elements tagged with pg and format
 * attributes. xml_write and xml_read are the persistence pair: the writer groups values into
 * section elements and delegates the three connector objects to their own writers, and the reader
 * lifts the section attributes back to one level before reading them. sigla and nome are computed
 * when read if no explicit value is stored, so they depend on descrizione, H, La and numero at
 * that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ixraVel
{
    /// <summary>
    /// With this attribute, binary serialization covers every instance field, so the types of
    /// connettore_ala, ancorante and spinotto must also be serializable or serializing an instance
    /// throws.
    /// </summary>
    [Serializable]
    /// <summary>
    /// classe per la gestione delle staffe di alluminio
    /// </summary>
    public class clStaffaAluData
    {


        #region proprieta


        /// <summary>
        /// Backing value for nome; an empty string means no name has been set and makes the getter
        /// generate one from numero.
        /// </summary>
        private string _nome = "";
        /// <summary>
        /// Drives the generated default name and every blkname property; changing it after nome has
        /// been read once does not update a default name that is already stored.
        /// </summary>
        public int numero;
        /// <summary>
        /// Scanned case-insensitively by the sigla getter for the size word that goes into the
        /// derived identifier; it must stay non-null because the getter calls ToLower on it.
        /// </summary>
        public string descrizione = "";

        /// <summary>
        /// Returns the stored _sigla when it is not empty, otherwise builds an identifier from the
        /// size word in descrizione and the H and La dimensions; the derived value is recomputed on
        /// every read and never written back to _sigla.
        /// </summary>
        public string sigla
        {
            get
            {
                // Holds the size word; it stays empty when descrizione contains none of the three
                // words, which yields an identifier such as Alu_H120x80x.
                string a = "";
                string resultsigla = this._sigla;

                // The three checks run one after another without else, so when several words occur
                // the last match wins: a descrizione containing both mini and maxi yields maxi.
                if (descrizione.ToLower().Contains("mini"))
                {
                    a = "mini";
                }
                if (descrizione.ToLower().Contains("midi"))
                {
                    a = "midi";
                }
                if (descrizione.ToLower().Contains("maxi"))
                {
                    a = "maxi";
                }

                // Example: with _sigla empty, descrizione "Staffa MIDI", H = 120 and La = 80, the
                // result is Alumidi_H120x80xmidi; the doubles are formatted with the current
                // culture, so fractional sizes may appear with a comma.
                if (this._sigla == "")
                {
                    resultsigla = "Alu" + a + "_H" + this.H.ToString() + "x" + this.La.ToString() + "x" + a.ToString();
                }
                return resultsigla;
            }
            set
            {
                // Assigning an empty string brings back the derived identifier on the next read.
                this._sigla = value;
            }
        }
        private string _sigla = "";
        /// <summary>
        /// Lazily generates and stores a default name, so the first read fixes it: with numero 3 it
        /// becomes staffaAlu-3 and stays that way even if numero changes later.
        /// </summary>
        public string nome
        {
            get
            {
                if (this._nome == "")
                {
                    _nome = "staffaAlu-" + numero.ToString();
                }
                return _nome;
            }
            set
            {
                // Setting an empty string makes the next read regenerate the default from the
                // current numero.
                this._nome = value;
            }
        }

        /// <summary>
        /// Checked case-insensitively for mini in xml_PG to mark the anchor section with pg = 0;
        /// the sigla getter looks at descrizione instead, not at this field.
        /// </summary>
        public string tipo = "";
        /// <summary>
        /// Default producer text, written unchanged by xml_PG and xml_write and replaced by
        /// xml_read when the produttore attribute is present.
        /// </summary>
        public string produttore = "Rothoblaas";
        public string produttore_codice = "";

        public double dist_staffe; //distanza tra 2 gruppi di staffe
        public double s;  // mm spessore
        public double H; // mm altezza
        public double La; // mm larghezza piu' grande
        public double Lb; // mm larghezza piu' piccolo
        public double Bnt_min; // larghezza minima strutturale
        public double Ht_min; // altezza minima strutturale
        public double smusso_alfa;
        public double smusso_h;
        /// <summary>
        /// inclinazione anima in deg
        /// </summary>
        public double anima_alfa;

        /// <summary>
        /// Block names are derived from numero alone and the empty setters discard assigned values,
        /// so numero 5 always yields blkstaffaAlu-5_3D.
        /// </summary>
        public string blkname3D
        {
            get
            {
                return "blkstaffaAlu-" + this.numero.ToString() + "_3D";
            }
            set
            {
            }
        }
        /// <summary>
        /// Same numero-based scheme with the _2Dfront suffix; two brackets sharing a numero map to
        /// the same block name.
        /// </summary>
        public string blkname_2D_front
        {
            get
            {
                return "blkstaffaAlu-" + this.numero.ToString() + "_2Dfront";
            }
            set
            {
            }
        }
        /// <summary>
        /// Lateral view name built the same way; assignments have no effect.
        /// </summary>
        public string blkname_2D_lat
        {
            get
            {
                return "blkstaffaAlu-" + this.numero.ToString() + "_2Dlat";
            }
            set
            {
            }
        }

        /// <summary>
        /// The _dim suffix separates the dimensioned front view from blkname_2D_front for the same
        /// numero.
        /// </summary>
        public string blkname_2D_front_quotato
        {
            get
            {
                return "blkstaffaAlu-" + this.numero.ToString() + "_2Dfront_dim";
            }
            set
            {
            }
        }

        /// <summary>
        /// Dimensioned lateral counterpart; like the other block names it ignores assignments.
        /// </summary>
        public string blkname_2D_lat_quotato
        {
            get
            {
                return "blkstaffaAlu-" + this.numero.ToString() + "_2Dlat_dim";
            }
            set
            {
            }
        }
        public string layername = "kip_piastra";

        public string colorstring = "(69,117,122)";
        /// <summary>
        /// Integer flag defaulting to 1, written by xml_write in dati_generali and restored by
        /// xml_read.
        /// </summary>
        public int esiste = 1;
        /// <summary>
        /// Bracket count, default 1, written by xml_write in the geometria section together with
        /// dist_staffe.
        /// </summary>
        public int numero_staffe = 1;
        /// <summary>
        /// Labels indexed by chiodatura: 0 is parziale and 1 is totale, the same order used by
        /// Rk_arr, zulV_arr, spinotto_num and connettore_ala_num.
        /// </summary>
        public string[] chiodature = { "parziale", "totale" };
        /// <summary>
        /// Index into the two-element per-nailing arrays; Rk and zulV swallow an out-of-range value
        /// and return 0, while Rkv_timber throws.
        /// </summary>
        public int chiodatura;

        /// <summary>
        /// Labels indexed by tipo_collegamento: 0 (legno-legno) selects Rk_arr and zulV_arr in Rk
        /// and zulV, 1 (legno-c.a.) selects Rk_ca and zulV_ca.
        /// </summary>
        public string[] tipo_colegamenti = { "legno-legno", "legno-c.a." };
        /// <summary>
        /// Any value other than 0 or 1 makes Rk and zulV return 0, because neither branch runs.
        /// </summary>
        public int tipo_collegamento;
        /// <summary>
        /// Two labels, null until filled, indexed by tipo_ancorante; xml_write joins them with
        /// Array_to_string.
        /// </summary>
        public string[] tipi_ancoranti = new string[2];
        /// <summary>
        /// Index into Rk_ca and zulV_ca, consulted only when tipo_collegamento is 1.
        /// </summary>
        public int tipo_ancorante;
        /// <summary>
        /// Per-nailing values read by zulV when tipo_collegamento is 0; index 0 is partial nailing,
        /// 1 total.
        /// </summary>
        public double[] zulV_arr = new double[2];
        /// <summary>
        /// Per-nailing values; xml_PG reads indices 0 and 1 with no length check, so the array
        /// needs at least two entries, and xml_read only warns when a loaded array does not have
        /// exactly two.
        /// </summary>
        public double[] Rk_arr = new double[2];
        /// <summary>
        /// Indexed by tipo_ancorante when tipo_collegamento is 1; zulV returns 0 if the index falls
        /// outside it.
        /// </summary>
        public double[] zulV_ca = new double[2];
        /// <summary>
        /// xml_PG adds its second resistenze section only when this array has more than one entry.
        /// </summary>
        public double[] Rk_ca = new double[2];

        /// <summary>
        /// xml_read replaces this instance with a new one whenever a connettore_ala child is found.
        /// </summary>
        public clConnettore connettore_ala = new clConnettore();
        public clTirafondo ancorante = new clTirafondo();
        /// <summary>
        /// When xml_read rebuilds this object from XML, it carries the previous tv value over to
        /// the new instance.
        /// </summary>
        public clConnettore spinotto = new clConnettore();
        /// <summary>
        /// Connector counts for partial (0) and total (1) nailing, matching the num,parz and
        /// num,tot captions in xml_PG.
        /// </summary>
        public int[] connettore_ala_num = new int[2];
        /// <summary>
        /// Entry 0 feeds the ancoranti group and entry 1 the tasselli group in xml_PG;
        /// ancoranti_num, ancoranti_d and ancoranti_L use the same indexing.
        /// </summary>
        public string[] ancoranti_descr = new string[2];
        public int[] ancoranti_num = new int[2];
        public double[] ancoranti_d = new double[2];
        public double[] ancoranti_L = new double[2];
        public int[] spinotto_num = new int[2];

        /// <summary>
        /// Hole diameter, emitted by xml_PG only when tipo does not contain mini, and saved by
        /// xml_write in the geometria section.
        /// </summary>
        public double ancorante_foro_d;
        public int ancorante_tipo;

        public int tv = 1;
        public string tag = "";
        public string prescrizioni = "";

        public double aA; // interasse minimo delle fibre
        public double aB; // interasse minimo perpendicolare alle fibre 
        public double a2; // distanza minima dal bordo delle fibre scariche
        public double a4t; // distanza minima dal bordo n.l. per fibre soggette a trazione 
        public double a4c; // distanza minima dal bordo n.l. per fibre soggette a compressione
        public double a3t; // distanza minima dall'estremità delle fibre sottoposte a trazione
        public double a_s; // distanza minima tra spinotto e bordo trave
        /// <summary>
        /// Written with the other distances under distanze by xml_write and read back from that
        /// child by xml_read.
        /// </summary>
        public double aL;
        public double aM;



        #endregion


        #region functions

        /// <summary>
        /// angolo inclinazione anima in rad
        /// </summary>
        public double anima_alfa_PI()
        {
            // Converts degrees to radians: anima_alfa = 90 returns π/2, about 1.5708.
            return (this.anima_alfa * Math.PI) / 180;
        }

        /// <summary>
        /// Returns the resistance for the selected connection kind. For example, tipo_collegamento
        /// 0, chiodatura 1 and Rk_arr {10, 15} give 15; tipo_collegamento 1, tipo_ancorante 0 and
        /// Rk_ca {8, 12} give 8.
        /// </summary>
        public double Rk()
        {
            double result = 0;
            // An out-of-range index or a null array is swallowed here, and the default 0 is
            // returned instead of an exception.
            try
            {
                if (tipo_collegamento == 0)
                {
                    result = Rk_arr[chiodatura];
                }
                if (tipo_collegamento == 1)
                {
                    result = Rk_ca[tipo_ancorante];
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Unlike Rk, ignores tipo_collegamento and has no exception guard: a chiodatura outside
        /// the array bounds throws IndexOutOfRangeException.
        /// </summary>
        public double Rkv_timber()
        {
            return Rk_arr[chiodatura];
        }
        /// <summary>
        /// Direct lookup by tipo_ancorante with no guard, so callers must keep the index within
        /// Rk_ca.
        /// </summary>
        public double Rkv_ca()
        {
            return Rk_ca[tipo_ancorante];
        }
        /// <summary>
        /// Mirrors Rk over zulV_arr and zulV_ca; an unknown tipo_collegamento and a bad index both
        /// give 0.
        /// </summary>
        public double zulV()
        {
            double result = 0;
            try
            {
                if (tipo_collegamento == 0)
                {
                    result = zulV_arr[chiodatura];
                }
                if (tipo_collegamento == 1)
                {
                    result =zulV_ca[tipo_ancorante];
                }
            }catch { }
            return result;
        }

        /// <summary>
        /// Builds a detached element tree describing the bracket, in which each value element
        /// carries pg, caption and descr, and numeric ones add a format of db or int. The root is
        /// created through xDoc but not appended to it, so the caller must insert the returned node
        /// where it belongs.
        /// </summary>
        public XmlNode xml_PG(ref XmlDocument xDoc)
        {
            // The root's id and name come from the sigla and nome getters, so merely building this
            // tree can store a generated default name in _nome.
            XmlNode node_r0 = xDoc.CreateElement("stallaAlu");
            ((XmlElement)node_r0).SetAttribute("liv", "0");
            ((XmlElement)node_r0).SetAttribute("caption", "staffa Alu");
            ((XmlElement)node_r0).SetAttribute("tv", "1");
            ((XmlElement)node_r0).SetAttribute("id", sigla);
            ((XmlElement)node_r0).SetAttribute("name", nome);

            // First section: identification and text fields; sigla is emitted three times, as the
            // root id attribute and as both the id and sigla elements.
            XmlNode node_r0dg = xDoc.CreateElement("dg");
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "dati staffa");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            XmlNode node = xDoc.CreateElement("id");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "id");
            ((XmlElement)node).SetAttribute("descr", "identificativo univoco nel database");
            node.InnerText = this.sigla;

            node = xDoc.CreateElement("nome");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "nome");
            ((XmlElement)node).SetAttribute("descr", "nome");
            node.InnerText = this.nome;

            node = xDoc.CreateElement("descrizione");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "descrizione");
            ((XmlElement)node).SetAttribute("descr", "descrizione");
            node.InnerText = this.descrizione;

            node = xDoc.CreateElement("tipo");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "tipo");
            ((XmlElement)node).SetAttribute("descr", "tipo di staffa");
            ((XmlElement)node).SetAttribute("options", "Alumini|Alumidi senza fori|Alumidi con fori|Alumaxi");
            node.InnerText = this.tipo;

            node = xDoc.CreateElement("produttore");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "produttore");
            ((XmlElement)node).SetAttribute("descr", "produttore");
            node.InnerText = this.produttore;

            node = xDoc.CreateElement("produttore_codice");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "codice");
            ((XmlElement)node).SetAttribute("descr", "codice identificativo come da scheda produttore");
            node.InnerText = this.produttore_codice;

            node = xDoc.CreateElement("sigla");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "sigla");
            ((XmlElement)node).SetAttribute("descr", "sigla");
            node.InnerText = this.sigla;

            // node_r0dg is reused for each new section, and every element created afterwards goes
            // into whichever section was last assigned to it.
            node_r0dg = xDoc.CreateElement("geometria");
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "geometria");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            // Numbers are written with double.ToString, so the text follows the current culture.
            node = xDoc.CreateElement("H");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "H [mm]");
            ((XmlElement)node).SetAttribute("descr", "altezza della staffa in mm");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.H.ToString();

            node = xDoc.CreateElement("La");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "La [mm]");
            ((XmlElement)node).SetAttribute("descr", "larghezza ala in mm");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.La.ToString();

            node = xDoc.CreateElement("Lb");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "Lb [mm]");
            ((XmlElement)node).SetAttribute("descr", "lunghezza anima in mm");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.Lb.ToString();

            node = xDoc.CreateElement("s");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "s [mm]");
            ((XmlElement)node).SetAttribute("descr", "spessore in mm");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.s.ToString();

            node = xDoc.CreateElement("Ht_min");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "Ht,min [mm]");
            ((XmlElement)node).SetAttribute("descr", "altezza minima delle travi");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.Ht_min.ToString();

            node = xDoc.CreateElement("Bnt_min");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "Bnt,min [mm]");
            ((XmlElement)node).SetAttribute("descr", "larghezza minima trave secondaria per disposizione con 1 staffa.\n Per 2 staffe la larghezza minima viene calcolata in automatico");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.Bnt_min.ToString();

            // geometria spinotto
            node_r0dg = xDoc.CreateElement("spinotto");
            // Reading spinotto.foratura.d further down requires foratura to be non-null on the
            // spinotto instance.
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "spinotti");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            node = xDoc.CreateElement("spinotto_descrizione");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "descrizione");
            ((XmlElement)node).SetAttribute("descr", "descrizione spinotto");
            node.InnerText = this.spinotto.descrizione;

            node = xDoc.CreateElement("spinotto_d");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "d [mm]");
            ((XmlElement)node).SetAttribute("descr", "diametro spinotti");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.spinotto.d.ToString();

            node = xDoc.CreateElement("spinotto_L");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "L [mm]");
            ((XmlElement)node).SetAttribute("descr", "lunghezza minima spinotti");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.spinotto.L.ToString();


            // Count elements are emitted only for indices that exist, so a shorter array drops the
            // missing entries instead of throwing.
            if (this.spinotto_num.Length > 0)
            {
                node = xDoc.CreateElement("spinotto_num_0");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "num,parz");
                ((XmlElement)node).SetAttribute("descr", "numero di spinotti per connessione parziale");
                ((XmlElement)node).SetAttribute("format", "int");
                node.InnerText = this.spinotto_num[0].ToString();
            }
            if (this.spinotto_num.Length > 1)
            {
                node = xDoc.CreateElement("spinotto_num_1");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "num,tot");
                ((XmlElement)node).SetAttribute("descr", "numero di spinotti per connessione totale");
                ((XmlElement)node).SetAttribute("format", "int");
                node.InnerText = this.spinotto_num[1].ToString();
            }

            node = xDoc.CreateElement("spinotto_foratura_d");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "d fori anima [mm]");
            ((XmlElement)node).SetAttribute("descr", "diametro fori anima (spinotti): 0 = staffa senza fori per spinotti autoforanti");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.spinotto.foratura.d.ToString();


            // geometria connettore ala
            node_r0dg = xDoc.CreateElement("connettore_ala");
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "connettore ala legno-legno");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            node = xDoc.CreateElement("connettore_ala_descrizione");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "descrizione");
            ((XmlElement)node).SetAttribute("descr", "descrizione connettore ala per connessione legno-legno: viti speciali o chiodi anker");
            node.InnerText = this.connettore_ala.descrizione;

            node = xDoc.CreateElement("connettore_ala_d");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "d [mm]");
            ((XmlElement)node).SetAttribute("descr", "diametro connettore ala");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.connettore_ala.d.ToString();

            node = xDoc.CreateElement("connettore_ala_L");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "L [mm]");
            ((XmlElement)node).SetAttribute("descr", "lunghezza connettore ala");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.connettore_ala.L.ToString();

            // Same length guard as for the dowel counts, applied to the flange connector counts.
            if (this.connettore_ala_num.Length > 0)
            {
                node = xDoc.CreateElement("connettore_ala_num_0");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "num,parz");
                ((XmlElement)node).SetAttribute("descr", "numero di connettori per connessione parziale");
                ((XmlElement)node).SetAttribute("format", "int");
                node.InnerText = this.connettore_ala_num[0].ToString();
            }
            if (this.connettore_ala_num.Length > 1)
            {
                node = xDoc.CreateElement("connettore_ala_num_1");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "num,tot");
                ((XmlElement)node).SetAttribute("descr", "numero di connettori per connessione totale");
                ((XmlElement)node).SetAttribute("format", "int");
                node.InnerText = this.connettore_ala_num[1].ToString();
            }

            node = xDoc.CreateElement("connettore_ala_foratura_d");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "d fori ala [mm]");
            ((XmlElement)node).SetAttribute("descr", "diametro fori piccoli ala per connessione legno-legno");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.connettore_ala.foratura.d.ToString();


            // geometria ancoranti (non per le staffe mini)
            node_r0dg = xDoc.CreateElement("ancoranti_tasselli");
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "ancoranti/tasselli legno-c.a.");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            // The test uses tipo, not descrizione: when tipo contains mini the section stays in
            // the tree, marked pg = 0 and left without children.
            if (tipo.ToLower().Contains("mini"))
            {
                // non sono usati in questo caso: non devo caricarli in pg
                ((XmlElement)node_r0dg).SetAttribute("pg", "0");
            }
            else
            {
                // If an ancoranti_ array has fewer than two entries, filling stops at the failing
                // read and the exception is swallowed; elements already appended stay, so the
                // section can be partially filled, and ancorante_foro_d is still written
                // afterwards.
                try
                {
                    // Ancorante
                    node = xDoc.CreateElement("ancoranti");
                    node_r0dg.AppendChild(node);

                    XmlNode node_s = xDoc.CreateElement("ancorante_0_descr");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "tipo");
                    ((XmlElement)node_s).SetAttribute("descr", "descrizione ancorante per connessione legno-c.a.");
                    node_s.InnerText = this.ancoranti_descr[0];

                    node_s = xDoc.CreateElement("ancorante_0_d");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "d [mm]");
                    ((XmlElement)node_s).SetAttribute("descr", "diametro ancorante per connessione legno-c.a.");
                    ((XmlElement)node_s).SetAttribute("format", "db");
                    node_s.InnerText = this.ancoranti_d[0].ToString();

                    node_s = xDoc.CreateElement("ancorante_0_L");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "L [mm]");
                    ((XmlElement)node_s).SetAttribute("descr", "lunghezza ancorante per connessione legno-c.a.");
                    ((XmlElement)node_s).SetAttribute("format", "db");
                    node_s.InnerText = this.ancoranti_L[0].ToString();

                    node_s = xDoc.CreateElement("ancorante_0_num");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "L [mm]");
                    ((XmlElement)node_s).SetAttribute("descr", "numero ancoranti per connessione legno-c.a.");
                    ((XmlElement)node_s).SetAttribute("format", "db");
                    node_s.InnerText = this.ancoranti_num[0].ToString();

                    // tasselli
                    node = xDoc.CreateElement("tasselli");
                    // The tasselli group reads index 1 of each ancoranti_ array, where the
                    // ancoranti group read index 0.
                    node_r0dg.AppendChild(node);

                    node_s = xDoc.CreateElement("ancorante_1_descr");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "tipo");
                    ((XmlElement)node_s).SetAttribute("descr", "descrizione ancorante per connessione legno-c.a.");
                    node_s.InnerText = this.ancoranti_descr[1];

                    node_s = xDoc.CreateElement("ancorante_1_d");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "d [mm]");
                    ((XmlElement)node_s).SetAttribute("descr", "diametro ancorante per connessione legno-c.a.");
                    ((XmlElement)node_s).SetAttribute("format", "db");
                    node_s.InnerText = this.ancoranti_d[1].ToString();

                    node_s = xDoc.CreateElement("ancorante_1_L");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "L [mm]");
                    ((XmlElement)node_s).SetAttribute("descr", "lunghezza ancorante per connessione legno-c.a.");
                    ((XmlElement)node_s).SetAttribute("format", "db");
                    node_s.InnerText = this.ancoranti_L[1].ToString();

                    node_s = xDoc.CreateElement("ancorante_1_num");
                    node.AppendChild(node_s);
                    ((XmlElement)node_s).SetAttribute("pg", "1");
                    ((XmlElement)node_s).SetAttribute("caption", "L [mm]");
                    ((XmlElement)node_s).SetAttribute("descr", "numero ancoranti per connessione legno-c.a.");
                    ((XmlElement)node_s).SetAttribute("format", "db");
                    node_s.InnerText = this.ancoranti_num[1].ToString();

                }
                catch { }

                node = xDoc.CreateElement("ancorante_foro_d");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "d fori grandi [mm]");
                ((XmlElement)node).SetAttribute("descr", "diametro fori grandi ala per connessione legno-c.a.");
                ((XmlElement)node).SetAttribute("format", "db");
                node.InnerText = this.ancorante_foro_d.ToString();
            }


            // resistenze
            node_r0dg = xDoc.CreateElement("resistenze");
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "resistenze legno-legno");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            // Rk_arr[0] and Rk_arr[1] are read outside any try, so an Rk_arr with fewer than two
            // entries throws out of the whole method.
            node = xDoc.CreateElement("Rk_parz");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "Rk,parz [kN]");
            ((XmlElement)node).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-legno e chiodatura parziale");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.Rk_arr[0].ToString();

            node = xDoc.CreateElement("Rk_tot");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "Rk,tot [kN]");
            ((XmlElement)node).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-legno e chiodatura totale");
            ((XmlElement)node).SetAttribute("format", "db");
            node.InnerText = this.Rk_arr[1].ToString();

            // The added section is again named resistenze and differs from the first only by
            // caption; a lookup by element name such as SelectSingleNode("resistenze") returns the
            // first, legno-legno one.
            if (this.Rk_ca.Length > 1)
            {
                node_r0dg = xDoc.CreateElement("resistenze");
                node_r0.AppendChild(node_r0dg);
                ((XmlElement)node_r0dg).SetAttribute("liv", "0");
                ((XmlElement)node_r0dg).SetAttribute("caption", "resistenze legno-c.a.");
                ((XmlElement)node_r0dg).SetAttribute("pg", "1");

                node = xDoc.CreateElement("Rk_ca_0");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "Rk,parz [kN]");
                ((XmlElement)node).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-legno e chiodatura parziale");
                ((XmlElement)node).SetAttribute("format", "db");
                node.InnerText = this.Rk_ca[0].ToString();

                node = xDoc.CreateElement("Rk_tot");
                node_r0dg.AppendChild(node);
                ((XmlElement)node).SetAttribute("pg", "1");
                ((XmlElement)node).SetAttribute("caption", "Rk,tot [kN]");
                ((XmlElement)node).SetAttribute("descr", "resistenza caratteristica a taglio complessiva (EC5 - NTC 2008) per connessione legno-legno e chiodatura totale");
                ((XmlElement)node).SetAttribute("format", "db");
                node.InnerText = this.Rk_ca[1].ToString();
            }

            // prescrizioni
            node_r0dg = xDoc.CreateElement("prescrizioni");
            node_r0.AppendChild(node_r0dg);
            ((XmlElement)node_r0dg).SetAttribute("liv", "0");
            ((XmlElement)node_r0dg).SetAttribute("caption", "prescrizioni e note");
            ((XmlElement)node_r0dg).SetAttribute("pg", "1");

            // This element is named id, as is the one in the dg section; its caption tells them
            // apart.
            node = xDoc.CreateElement("id");
            node_r0dg.AppendChild(node);
            ((XmlElement)node).SetAttribute("pg", "1");
            ((XmlElement)node).SetAttribute("caption", "prescrizioni");
            ((XmlElement)node).SetAttribute("descr", "prescrizioni");
            node.InnerText = this.prescrizioni;

            return node_r0;
        }


        /// <summary>
        /// Produces the persistence form: a stallaAlu element whose section children hold values as
        /// attributes, followed by the elements returned by the connector objects' own xml_write
        /// calls and a distanze section. As with xml_PG, the result is not attached to xDoc.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode staffa = xDoc.CreateElement("stallaAlu");

            // xml_read copies the attributes of dati_generali, geometria, chiodatura and
            // resistenze onto one level, so an attribute name repeated across these sections is
            // loaded only from the first section that holds it.
            XmlNode node_r0 = xDoc.CreateElement("dati_generali");
            ((XmlElement)node_r0).SetAttribute("numero", numero.ToString());
            // sigla and nome are written through their getters, so a derived identifier or a
            // generated default name is saved as a plain value.
            staffa.AppendChild(node_r0);

            ((XmlElement)node_r0).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)node_r0).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)node_r0).SetAttribute("nome", this.nome);
            ((XmlElement)node_r0).SetAttribute("tipo", this.tipo);
            ((XmlElement)node_r0).SetAttribute("sigla", this.sigla);
            ((XmlElement)node_r0).SetAttribute("produttore", this.produttore);
            ((XmlElement)node_r0).SetAttribute("produttore_codice", this.produttore_codice);
            ((XmlElement)node_r0).SetAttribute("esiste", this.esiste.ToString());
            ((XmlElement)node_r0).SetAttribute("tv", this.tv.ToString());
            ((XmlElement)node_r0).SetAttribute("tag", this.tag);
            ((XmlElement)node_r0).SetAttribute("prescrizioni", this.prescrizioni);




            // Holds the dimensions plus the bracket count, spacing and large hole diameter;
            // xml_read's lifting step brings these attributes to the root level before reading.
            node_r0 = xDoc.CreateElement("geometria");
            staffa.AppendChild(node_r0);
            ((XmlElement)node_r0).SetAttribute("s", s.ToString());
            ((XmlElement)node_r0).SetAttribute("H", H.ToString());
            ((XmlElement)node_r0).SetAttribute("La", La.ToString());
            ((XmlElement)node_r0).SetAttribute("Lb", Lb.ToString());
            ((XmlElement)node_r0).SetAttribute("Bnt_min", Bnt_min.ToString());
            ((XmlElement)node_r0).SetAttribute("Ht_min", Ht_min.ToString());
            ((XmlElement)node_r0).SetAttribute("smusso_alfa", smusso_alfa.ToString());
            ((XmlElement)node_r0).SetAttribute("smusso_h", smusso_h.ToString());
            ((XmlElement)node_r0).SetAttribute("anima_alfa", anima_alfa.ToString());
            ((XmlElement)node_r0).SetAttribute("numero_staffe", numero_staffe.ToString());
            ((XmlElement)node_r0).SetAttribute("dist_staffe", dist_staffe.ToString());
            ((XmlElement)node_r0).SetAttribute("ancorante_foro_d", ancorante_foro_d.ToString());


            // Holds the three selector indices; the connection kind is stored under the attribute
            // name tipo_connessione, not tipo_collegamento.
            node_r0 = xDoc.CreateElement("chiodatura");
            staffa.AppendChild(node_r0);
            ((XmlElement)node_r0).SetAttribute("chiodatura", this.chiodatura.ToString());
            ((XmlElement)node_r0).SetAttribute("tipo_connessione", this.tipo_collegamento.ToString());
            ((XmlElement)node_r0).SetAttribute("tipo_ancorante", this.tipo_ancorante.ToString());
            ((XmlElement)node_r0).SetAttribute("tipi_ancoranti", clFunctionsGen.Array_to_string(this.tipi_ancoranti, "string", "|", 1));


            // Arrays are flattened with Array_to_string and the | separator, the same character
            // xml_read splits Rk_arr on; Rk and zulV are stored as evaluated for the selectors
            // current at write time.
            node_r0 = xDoc.CreateElement("resistenze");
            staffa.AppendChild(node_r0);
            ((XmlElement)node_r0).SetAttribute("zulV_arr", clFunctionsGen.Array_to_string(this.zulV_arr, "double", "|", 1));
            ((XmlElement)node_r0).SetAttribute("Rk_arr", clFunctionsGen.Array_to_string(this.Rk_arr, "double", "|", 1));
            ((XmlElement)node_r0).SetAttribute("zulV_ca", clFunctionsGen.Array_to_string(this.zulV_ca, "double", "|", 1));
            ((XmlElement)node_r0).SetAttribute("Rk_ca", clFunctionsGen.Array_to_string(this.Rk_ca, "double", "|", 1));
            ((XmlElement)node_r0).SetAttribute("Rk", Rk().ToString());
            ((XmlElement)node_r0).SetAttribute("zulV", zulV().ToString());

            // This section is not in xml_read's lifting list, so its attributes stay on this child
            // element.
            node_r0 = xDoc.CreateElement("dati_connettori");
            staffa.AppendChild(node_r0);
            ((XmlElement)node_r0).SetAttribute("connettore_ala_num", clFunctionsGen.Array_to_string(this.connettore_ala_num, "int", "|", 1));
            ((XmlElement)node_r0).SetAttribute("ancorante_tipo", this.ancorante_tipo.ToString());
            ((XmlElement)node_r0).SetAttribute("ancoranti_descr", clFunctionsGen.Array_to_string(this.ancoranti_descr, "string", "|", 1));
            ((XmlElement)node_r0).SetAttribute("ancoranti_num", clFunctionsGen.Array_to_string(this.ancoranti_num, "int", "|", 1));
            ((XmlElement)node_r0).SetAttribute("ancoranti_d", clFunctionsGen.Array_to_string(this.ancoranti_d, "double", "|", 1));
            ((XmlElement)node_r0).SetAttribute("ancoranti_L", clFunctionsGen.Array_to_string(this.ancoranti_L, "double", "|", 1));
            ((XmlElement)node_r0).SetAttribute("spinotto_descr", this.spinotto.descrizione);
            ((XmlElement)node_r0).SetAttribute("spinotto_num", clFunctionsGen.Array_to_string(this.spinotto_num, "int", "|", 1));

            node_r0 = xDoc.CreateElement("connettore_ala");
            // The appended child is whatever connettore_ala.xml_write creates; xml_read finds it
            // with SelectSingleNode("connettore_ala"), so a round trip depends on that writer
            // using this element name.
            staffa.AppendChild(this.connettore_ala.xml_write(ref xDoc));

            node_r0 = xDoc.CreateElement("spinotto");
            // xml_read looks this child up as spinotto, so the connector's writer must produce an
            // element with that name for it to load again.
            staffa.AppendChild(this.spinotto.xml_write(ref xDoc));

            node_r0 = xDoc.CreateElement("ancorante");
            // Likewise, the tie-rod object's element must be named ancorante for xml_read to find
            // it.
            staffa.AppendChild(this.ancorante.xml_write(ref xDoc));


            // distanze
            node_r0 = xDoc.CreateElement("distanze");
            // Distances stay in their own child, which xml_read reads directly rather than through
            // the lifting step.
            staffa.AppendChild(node_r0);
            ((XmlElement)node_r0).SetAttribute("aA", this.aA.ToString());
            ((XmlElement)node_r0).SetAttribute("aB", this.aB.ToString());
            ((XmlElement)node_r0).SetAttribute("a2", this.a2.ToString());
            ((XmlElement)node_r0).SetAttribute("a4t", this.a4t.ToString());
            ((XmlElement)node_r0).SetAttribute("a4c", this.a4c.ToString());
            ((XmlElement)node_r0).SetAttribute("a3t", this.a3t.ToString());
            ((XmlElement)node_r0).SetAttribute("a_s", this.a_s.ToString());
            ((XmlElement)node_r0).SetAttribute("aL", this.aL.ToString());
            ((XmlElement)node_r0).SetAttribute("aM", this.aM.ToString());


            return staffa;
        }


        /// <summary>
        /// Fills this instance from a stallaAlu element and returns a list of Italian-language
        /// problem messages; an empty list means each attribute read here parsed and each expected
        /// child was found. Absent attributes leave the current field values unchanged.
        /// </summary>
        public List<string> xml_read(XmlNode xN)
        {
            string s_tipo = "";
            XmlNode xN_1;
            List<string> ris = new List<string>();

            // The general data, geometry, nailing and capacity values are stored on child
            // sections; they are gathered onto a copy of the node so the reads below find them.
            XmlElement xE = xN.CloneNode(true) as XmlElement;
            // The deep clone leaves the caller's node untouched while attributes are copied onto
            // it; if xN is not an element the cast yields null and the reads use xN's own
            // attributes.
            if (xE != null)
            {
                // Order matters: a name already on the root, or lifted from an earlier section, is
                // kept, so the root's own attributes win, then dati_generali, geometria,
                // chiodatura and resistenze in that order.
                foreach (string sez in new string[] { "dati_generali", "geometria", "chiodatura", "resistenze" })
                {
                    XmlNode xS = xE.SelectSingleNode(sez);
                    // A missing section, or one without attributes, is skipped without adding a
                    // message.
                    if (xS == null || xS.Attributes == null) continue;
                    foreach (XmlAttribute xA in xS.Attributes)
                    {
                        if (!xE.HasAttribute(xA.Name)) xE.SetAttribute(xA.Name, xA.Value);
                    }
                }
                // From here on xN refers to the clone, which still holds all child elements, so
                // the distanze and connector lookups below work on it.
                xN = xE;
            }

            // Each field is read inside its own try, so one bad value adds a message while the
            // remaining fields are still loaded.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = xN.Attributes.GetNamedItem("tipo").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            // nome goes through its setter, so a loaded name replaces any generated default and is
            // no longer derived from numero.
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    this.nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("produttore") != null)
            {
                try
                {
                    this.produttore = xN.Attributes.GetNamedItem("produttore").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("produttore_codice") != null)
            {
                try
                {
                    this.produttore_codice = xN.Attributes.GetNamedItem("produttore_codice").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("prescrizioni") != null)
            {
                try
                {
                    this.prescrizioni = xN.Attributes.GetNamedItem("prescrizioni").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                try
                {
                    this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("tv") != null)
            {
                try
                {
                    this.tv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tv").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            // The geometric reads cover s, H and the two widths; H and La also feed the derived
            // sigla.
            if (xN.Attributes.GetNamedItem("s") != null)
            {
                try
                {
                    this.s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("s").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("H") != null)
            {
                try
                {
                    this.H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("La") != null)
            {
                try
                {
                    this.La = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("La").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Lb") != null)
            {
                try
                {
                    this.Lb = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lb").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            // Loaded from the attribute lifted out of the chiodatura section; a value outside 0 or
            // 1 later makes Rk and zulV return 0.
            if (xN.Attributes.GetNamedItem("chiodatura") != null)
            {
                try
                {
                    this.chiodatura = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("chiodatura").Value);
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            // The parsed array replaces Rk_arr whatever its length; a length other than 2 adds
            // only a warning, and xml_PG needs at least two entries.
            if (xN.Attributes.GetNamedItem("Rk_arr") != null)
            {
                try
                {
                    s_tipo = xN.Attributes.GetNamedItem("Rk_arr").Value;
                    this.Rk_arr = clFunctionsGen.Array_db_from_str(s_tipo, new char[] { '|' }, false);
                    if (this.Rk_arr.Length != 2)
                    {
                        ris.Add("Verificare i dati della staffa: resistenze <> 2");
                    }
                }
                catch (Exception ex)
                {
                    ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            // distanze is read from the child element; when it is absent every distance keeps its
            // current value and a single message is added.
            xN_1 = xN.SelectSingleNode("distanze");
            if (xN_1 != null)
            {
                if (xN_1.Attributes.GetNamedItem("aA") != null)
                {
                    try
                    {
                        this.aA = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("aA").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("aB") != null)
                {
                    try
                    {
                        this.aB = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("aB").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("a2") != null)
                {
                    try
                    {
                        this.a2 = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("a2").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("a4t") != null)
                {
                    try
                    {
                        this.a4t = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("a4t").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("a4c") != null)
                {
                    try
                    {
                        this.a4c = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("a4c").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("a3t") != null)
                {
                    try
                    {
                        this.a3t = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("a3t").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("a_s") != null)
                {
                    try
                    {
                        this.a_s = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("a_s").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("aL") != null)
                {
                    try
                    {
                        this.aL = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("aL").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }
                if (xN_1.Attributes.GetNamedItem("aM") != null)
                {
                    try
                    {
                        this.aM = clFunctionsGen.func_converti_string_to_db(xN_1.Attributes.GetNamedItem("aM").Value);
                    }
                    catch (Exception ex)
                    {
                        ris.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + ex.Message);
                    }
                }

            }
            else
            {
                ris.Add("Impossibile leggere i dati delle distanza");
            }


            // A found child replaces the object with a fresh clConnettore before reading, so
            // values missing from that XML fall back to the new instance's defaults, not to the
            // previous values.
            xN_1 = xN.SelectSingleNode("connettore_ala");
            if (xN_1 != null)
            {
                this.connettore_ala = new clConnettore();
                this.connettore_ala.xml_read(xN_1);
            }
            else
            {
                ris.Add("Impossibile leggere i dati del connettore ala piccolo");
            }

            // spinotto
            xN_1 = xN.SelectSingleNode("spinotto");
            if (xN_1 != null)
            {
                // tv is saved from the previous spinotto, defaulting to 1 when there was none, and
                // reapplied after the read, so any tv read from the XML is overwritten by the
                // current one.
                int temptv = 1;
                if (this.spinotto != null)
                {
                    temptv = this.spinotto.tv;
                }
                this.spinotto = new clConnettore();
                this.spinotto.xml_read(xN_1);
                this.spinotto.tv = temptv;
            }
            else
            {
                ris.Add("Impossibile leggere i dati dello spinotto");
            }

            // ancorante
            xN_1 = xN.SelectSingleNode("ancorante");
            if (xN_1 != null)
            {
                // Rebuilt the same way as connettore_ala, starting from a new clTirafondo.
                this.ancorante = new clTirafondo();
                this.ancorante.xml_read(xN_1);
            }
            else
            {
                ris.Add("Impossibile leggere i dati dell'ancorante");
            }

            // Per-attribute parse failures are reported through this list rather than thrown, so
            // callers must inspect it to know whether loading was complete.
            return ris;
        }

        #endregion

    }


}
