/*
 * Holds one timber roof's geometry, its ridge and purlin beams, drawing colour, loads and seismic
 * mass as public fields, and fills them from an XML node. xml_read reads most fields from
 * same-named child elements. The ridge and purlin instead come from "trave" children picked by
 * their name, the same names inizializza assigns. blkname and Area_tot are recomputed on every
 * access from numero and from Lfalda_sx, Lfalda_dx and lunghezza, so they reflect whatever those
 * fields hold at that moment.
 */
using System;
using System.Xml;

namespace ixraVel
{
   /// <summary>
   /// Timber roof with trusses, purlins, ridge, loads and seismic mass.
   /// </summary>
   public  class clCoperturaLegno
    {
        /// <summary>
        /// This is the only input to blkname, so roofs sharing a numero get the same block name; 3
        /// gives "copertura-3".
        /// </summary>
        public int numero;
        public string blkname
        {
            get
            {
                // The name comes from numero only; assignments to it are ignored.
                return "copertura-" + numero.ToString();
            }
            set { }
        }
        public string descrizione = "";
        /// <summary>
        /// xml_read leaves the truss untouched; only inizializza swaps it for a new instance.
        /// </summary>
        public clCapriata capriata = new clCapriata();
        public double capriata_passo = 200;
        public int capriata_esiste = 1;
        /// <summary>
        /// capriata_passo, capriata_esiste and capriate_numero are all read back by xml_read, and
        /// nothing in this class ties the count to the spacing.
        /// </summary>
        public int capriate_numero = 1;
        public int spingente;
        public int pareteIn;
        public int pareteFin;
        public double dxIn_capriata;
        public double dz;
        public double larghezza = 600;
        public double lunghezza = 500;
        public double H = 200;
        public int tipo = 1;
        public double alfa_falda_diretta = 15;
        public clTrave arcareccio = new clTrave();
        public double arcarecci_dz;
        public double arcarecci_dxin;
        public double arcarecci_passo = 120;
        public double arcarecci_sporgenza = 60;
        /// <summary>
        /// The default total of 6 equals 3 on the left plus 3 on the right. xml_read reads the
        /// three counts separately, and nothing here keeps the total equal to the sum.
        /// </summary>
        public int arcarecci_numero = 6;
        public int arcarecci_numero_sx = 3;
        public int arcarecci_numero_dx = 3;
        /// <summary>
        /// This is the ridge beam; xml_read replaces this object with the "trave" child named colmo
        /// when one exists.
        /// </summary>
        public clTrave colmo = new clTrave();
        public double colmo_dz;
        // SMostra
        public VDProLib5.vdLayer layer;
        public int colorIndex = 5;
        public bool colorbylayer;
        /// <summary>
        /// Opacity fraction between 0 and 1.
        /// </summary>
        public double colorTransparency = 0.2;//0..1
        public double Peso;
        public double sovr_pemanente;
        public double sovr_var;
        public double sovr_var_psi;
        public double sovr_neve;
        public int sovr_NCatCar;
        public double sovr_add_conc;
        // var temp
        public double ecc_appoggio;
        public double L_appoggio;
        /// <summary>
        /// The value comes from the file as stored and is not computed in this class; perc_msismica
        /// is a separate factor kept alongside it.
        /// </summary>
        public double massa_sismica;
        /// <summary>
        /// Factor on the seismic mass, 1 by default; older files without it keep that default.
        /// </summary>
        public double perc_msismica = 1.0;
        /// <summary>
        /// Running this after xml_read discards the current truss and overwrites the two beam names
        /// that were read, case included.
        /// </summary>
        public void inizializza()
        {
            // Replaces the truss with a fresh one, and names the ridge and purlin beams so they
            // can be matched by name.
            this.capriata = new clCapriata();
            this.colmo.nome = "colmo";
            this.arcareccio.nome = "arcareccio";
            
        }
        public double Fv;
        public double Fo;
        /// <summary>
        /// alfadx, alfasx and the pitch lengths are only stored and read here; nothing in this
        /// class derives them from H or larghezza.
        /// </summary>
        public double alfadx;
        public double alfasx;
        public double Lfalda_dx;
        public double Lfalda_sx;
        /// <summary>
        /// This is read only when a node named "dLFalda" exists; otherwise it keeps its value,
        /// which is 0 on a new roof.
        /// </summary>
        public double dLfalda;
        /// <summary>
        /// Nothing in this class sets the pitch lengths, so on a new roof Area_tot is 0 until they
        /// are assigned or read.
        /// </summary>
        public double Area_tot
        {
            get
            {
                // The pitch lengths times the roof length, divided by 10000. Example: 300+300 and
                // 500 give 30.
                return (this.Lfalda_sx + this.Lfalda_dx) * this.lunghezza / 10000;
            }
            // The setter ignores its value; the area always comes from the pitch lengths.
            set { }
        }
        public XmlNode xml_write(ref XmlDocument Doc)
        {
            // CreateElement does not attach the element to Doc, so the caller must append the
            // returned node itself.
            XmlNode root = Doc.CreateElement("CoperturaLegno");
            // Writes only the empty element, so none of these fields are saved by this method.
            return root;
        }
        /// <summary>
        /// Fields with optional nodes keep their current values when the node is missing, so
        /// reading into a used object can mix old and new data. capriata, arcarecci_dz and layer
        /// are never read here.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            // These child nodes must be present; a missing one raises a NullReferenceException,
            // which is not caught here. Only the nodes checked for null are optional.
            this.numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);
            this.descrizione = xN.SelectSingleNode("descrizione").InnerText;
            // When tipo is absent it keeps its default of 1 on a new roof.
            if (xN.SelectSingleNode("tipo") != null)
            {
                this.tipo = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("tipo").InnerText);
            }
            this.capriata_passo = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("capriata_passo").InnerText);
            this.capriata_esiste = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("capriata_esiste").InnerText);
            this.capriate_numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("capriate_numero").InnerText);
            this.spingente = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("spingente").InnerText);
            this.pareteIn = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("pareteIn").InnerText);
            this.pareteFin = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("pareteFin").InnerText);
            this.larghezza = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("larghezza").InnerText);
            this.lunghezza = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("lunghezza").InnerText);
            this.H = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("H").InnerText);
            this.dxIn_capriata = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("dxIn_capriata").InnerText);
            this.dz = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("dz").InnerText);
            this.larghezza = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("larghezza").InnerText);
            this.larghezza = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("larghezza").InnerText);
           // The relative path "trave" selects only direct children named trave, in document
           // order.
           System.Xml.XmlNodeList  xndatalist = xN.SelectNodes("trave");
            clTrave trave;
            // With no trave children, colmo and arcareccio stay as they were. When two nodes share
            // a name the later one wins, and nodes with any other name are dropped.
            foreach (System.Xml.XmlNode xndata in xndatalist)
            {
                trave = new clTrave();
                // Each beam is read from its node and then matched by the name read, so the
                // "colmo" node becomes the ridge and the "arcareccio" node the purlin.
                trave.xml_read(xndata);
                if (trave.nome.ToLower() == "colmo")
                {
                   this.colmo = trave;
                }
                if (trave.nome.ToLower() == "arcareccio")
                {
                   this.arcareccio = trave;
                }
            }
            this.arcarecci_passo = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("arcarecci_passo").InnerText);
            this.arcarecci_sporgenza = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("arcarecci_sporgenza").InnerText);
            this.arcarecci_numero_sx = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("arcarecci_numero_sx").InnerText);
            this.arcarecci_numero_dx = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("arcarecci_numero_dx").InnerText);
            this.arcarecci_numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("arcarecci_numero").InnerText);
            this.arcarecci_dxin = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("arcarecci_dxin").InnerText);
            this.arcarecci_passo = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("arcarecci_passo").InnerText);
            // colmo_dz is optional and stays 0 on a new roof when its node is absent.
            if (xN.SelectSingleNode("colmo_dz") != null)
            {
                this.colmo_dz = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("colmo_dz").InnerText);
            }
            this.colorIndex = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("colorIndex").InnerText);
            // bool.Parse accepts only "True" or "False", in any case; any other text throws.
            this.colorbylayer = bool.Parse(xN.SelectSingleNode("colorbylayer").InnerText);
            this.colorTransparency = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("colorTransparency").InnerText);
            this.Peso = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Peso").InnerText);
            this.sovr_pemanente = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("sovr_pemanente").InnerText);
            this.sovr_add_conc = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("sovr_add_conc").InnerText);
            this.sovr_NCatCar = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("sovr_NCatCar").InnerText);
            this.sovr_neve = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("sovr_neve").InnerText);
            this.sovr_var = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("sovr_var").InnerText);
            this.sovr_var_psi = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("sovr_var_psi").InnerText);
            this.ecc_appoggio = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("ecc_appoggio").InnerText);
            this.L_appoggio = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("L_appoggio").InnerText);
            this.massa_sismica = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("massa_sismica").InnerText);
            this.alfadx = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("alfadx").InnerText);
            this.alfasx = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("alfasx").InnerText);
            this.Lfalda_dx = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Lfalda_dx").InnerText);
            this.Lfalda_sx = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Lfalda_sx").InnerText);
            if (xN.SelectSingleNode("dLFalda") != null)
            {
                this.dLfalda = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("dLFalda").InnerText);
            }
            if (xN.SelectSingleNode("perc_msismica") != null)
            {
                this.perc_msismica = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("perc_msismica").InnerText);
            }
            // When the node is missing, alfa_falda_diretta keeps its default of 15 on a new roof.
            if (xN.SelectSingleNode("alfa_falda_diretta") != null)
            {
                this.alfa_falda_diretta = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("alfa_falda_diretta").InnerText);
            }
            // Fv and Fo are optional; when absent each keeps its current value, which is 0 on a
            // new roof.
            if (xN.SelectSingleNode("Fv") != null)
            {
                this.Fv = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Fv").InnerText);
            }
            if (xN.SelectSingleNode("Fo") != null)
            {
                this.Fo = clFunctionsGen.func_converti_string_to_db(xN.SelectSingleNode("Fo").InnerText);
            }
        }
    }
}
