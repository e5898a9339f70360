/*
 * Describes a steel or bolt material by a class index (classe) read against one of three name
 * tables chosen by tipo, and derives yield and ultimate strength fy and fuk from it. calcola_fu_fy
 * first writes the explicit strengths into the explicit row of fyfu, then either takes that row,
 * parses a bolt grade such as 8.8, or reads the table row that matches classe. cerca_acciaio sets
 * classe and tipo from a name, classe_get_str turns them back into text, copia_da_acciaio copies
 * another material, and xml_write and xml_read store and load the fields and both fyfu columns as
 * XML attributes.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel {
public class clMaterialeAcciaio
{
    public int numero = 1;
    /// <summary>
    /// Indexes here are row indexes of fyfu; index 5 is the explicit-strength entry.
    /// </summary>
    public string[] classi = { "S235", "S275", "S355", "S420", "S460", "esplicita", "SD250GD" };
    /// <summary>
    /// Used when tipo is 0; except for the explicit entry these grades are parsed from their text
    /// rather than looked up in fyfu.
    /// </summary>
    public string[] classi_bulloni = { "4.6", "4.8", "5.6", "5.8", "6.8", "8.8", "10.9", "esplicita" };

    /// <summary>
    /// Used when tipo is 2 and as the fallback list; its first seven entries repeat classi in the
    /// same order, so those indexes still line up with fyfu rows.
    /// </summary>
    public string[] classi_tot = { "S235", "S275", "S355", "S420", "S460", "esplicita", "SD250GD", "4.6", "4.8", "5.6", "5.8", "6.8", "8.8", "10.9" };
    /// <summary>
    /// One row per classi entry, column 0 for fy and column 1 for fu; row 5 is overwritten with the
    /// explicit values on every calcola_fu_fy call.
    /// </summary>
    public double[,] fyfu = { { 235, 360 }, { 275, 430 }, { 355, 510 }, { 420, 480 }, { 460, 520 }, { 0, 0 }, { 250,330 } };

    public double fyk_esplicita;
    public double fuk_esplicita;
    public string classe_esplicita = "";
    public string descrizione = "";
    /// <summary>
    /// Index into the table picked by tipo; the default 1 with tipo 1 means S275.
    /// </summary>
    public int classe = 1; 
    /// <summary>
    /// 0 selects classi_bulloni, 1 classi, 2 classi_tot; other values end up in the classi_tot
    /// fallback.
    /// </summary>
    public int tipo = 1;

    public double FC;
    public double fuk;
    public double fy;

    public double E = 210000;
    public double Poisson = 0.3;
    public double G = 81000;
    public double rok = 7850;
    public  double gammaS = 1.05;
    public  double gammaJ = 1.25;

    public double gammaM0 = 1.05;
    public double gammaM2 = 1.25;

    public void calcola_fu_fy()
    {
        

        string[] arr;
        double fck, fyk;

        int nn = fyfu.GetLength(0);

        // nn is 7, so row 5, the explicit slot, is refreshed from fyk_esplicita and fuk_esplicita
        // before any lookup.
        fyfu[nn - 2, 0] = fyk_esplicita;
        fyfu[nn - 2, 1] = fuk_esplicita;

        String classe_str = "";

        // Only the table matching tipo is read; an index past its end leaves classe_str empty.
        if (tipo == 2 && classe < classi_tot.Length)
            classe_str = classi_tot[classe];
        if (tipo == 0 && classe < classi_bulloni.Length)
            classe_str = classi_bulloni[classe];
        if (tipo == 1 && classe < classi.Length)
            classe_str = classi[classe];

        // Fallback for other tipo values or indexes out of range, e.g. tipo 3 with classe 2 reads
        // classi_tot[2], S355.
        if(classe_str == "" && classe < classi_tot.Length)
            classe_str = classi_tot[classe];

        // An index past every table leaves fy and fuk unchanged.
        if (classe_str == "") return;

        // Both explicit entries, classi index 5 and classi_bulloni index 7, end here and take row
        // 5.
        if (classe_str.ToLower().Contains("esplic"))
        {
            fuk = fyfu[nn - 2, 1]; ;
            fy = fyfu[nn - 2, 0];
            return;
        }

        // A bolt grade a.b gives fuk = a*100 and fy = b*fuk/10. Example 8.8: fuk 800, fy 640;
        // 10.9: fuk 1000, fy 900; 4.6: fuk 400, fy 240. If a conversion throws, the part not yet
        // read stays 0.
        if (classe_str.Contains("."))
        {
            arr = classe_str.Split('.');
            fck = 0;
            fyk = 0;
            try
            {
                fck = clFunctionsGen.func_converti_string_to_db(arr[0]);
                fyk = clFunctionsGen.func_converti_string_to_db(arr[1]);
            }
            catch
            { };

            fuk = fck * 100;
            fy = fyk * fuk / 10;

            if (fyk > 7 && fck >= 8) fyk = 7; // guardo se mi dicono acciaio di cui eccedono la resistenza max.

            return;
        }

        // Structural grades read their row directly, e.g. classe 2 gives fy 355 and fuk 510; the
        // bound check keeps larger classi_tot indexes from reading past fyfu.
        if (classe < fyfu.GetLength(0))
        {
            fuk = fyfu[classe, 1];
            fy = fyfu[classe, 0];

        }
    }

    public void cerca_acciaio(String classe_str)
    {
        // Case-insensitive search in the order classi, classi_bulloni, classi_tot; the first hit
        // sets classe and tipo, so esplicita resolves to tipo 1, index 5. With no match both
        // fields keep their values.
        for (int i = 0; i < classi.Length; i++)
        {
            if (classi[i].ToLower() == classe_str.ToLower())
            {
                classe = i;
                tipo = 1;
                return;
            }
        }
        for (int i = 0; i < classi_bulloni.Length; i++)
        {
            if (classi_bulloni[i].ToLower() == classe_str.ToLower())
            {
                classe = i;
                tipo = 0;
                return;
            }
        }

          for (int i = 0; i < classi_tot.Length; i++)
        {
            if (classi_tot[i].ToLower() == classe_str.ToLower())
            {
                classe = i;
                tipo = 2;
                return;
            }
        }

    }

    public String classe_get_str()
    {
        // Mirrors the lookup in calcola_fu_fy, with classi_tot as the fallback that also covers
        // tipo 2.
        String output = "";
        if (tipo == 0 && classe < classi_bulloni.Length)
            output = classi_bulloni[classe];
        if (tipo == 1 && classe < classi.Length)
            output = classi[classe];
        if(output == "" && classe < classi_tot.Length)
            output = classi_tot[classe];

        // An explicit class is shown as its two strengths, e.g. fyk_esplicita 300 and
        // fuk_esplicita 420 give 300/420.
        if(output.ToLower().StartsWith("espli")) 
            output = fyk_esplicita.ToString()+"/"+fuk_esplicita.ToString();

        return output;
    }

    public int copia_da_acciaio(clMaterialeAcciaio mat)
        {

            // Returns 0 and changes nothing for null, 1 after copying; the partial safety factors
            // and the fyfu table are not copied, so they keep this object's values.
            if (mat == null)
                return 0;

            this.classe = mat.classe;
            this.fy = mat.fy;
            this.fuk = mat.fuk;
            this.classe_esplicita = mat.classe_esplicita;
            this.descrizione = mat.descrizione;
            this.E = mat.E;
            this.FC = mat.FC;
            this.fuk_esplicita = mat.fuk_esplicita;
            this.fyk_esplicita = mat.fyk_esplicita;
            this.G = mat.G;
            this.numero = mat.numero;
            this.Poisson = mat.Poisson;
            this.rok = mat.rok;
            this.tipo = mat.tipo;
            return 1;
        }


        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlNode xN;
            String tmp="";

            // The element is created on xDoc but not appended to it; the caller attaches the
            // returned node.
            xN = xDoc.CreateElement("acciaio");
            ((XmlElement)xN).SetAttribute("numero", numero.ToString());
            ((XmlElement)xN).SetAttribute("classe", classe.ToString());
            ((XmlElement)xN).SetAttribute("classe_esplicita", classe_esplicita);
            ((XmlElement)xN).SetAttribute("descrizione", descrizione);
            ((XmlElement)xN).SetAttribute("tipo", tipo.ToString());
            ((XmlElement)xN).SetAttribute("fy", fy.ToString());
            ((XmlElement)xN).SetAttribute("fuk", fuk.ToString());
            ((XmlElement)xN).SetAttribute("gammaS", gammaS.ToString());
            ((XmlElement)xN).SetAttribute("gammaJ", gammaJ.ToString());
            ((XmlElement)xN).SetAttribute("fyke", fyk_esplicita.ToString());
            ((XmlElement)xN).SetAttribute("fuke", fuk_esplicita.ToString());

            // Each fyfu column is written as a pipe-separated list in row order using the current
            // culture, e.g. 235|275|355|420|460|x|250 for fy with the defaults, where x is the
            // current explicit value.
            tmp = fyfu[0, 0].ToString();
            for (int i = 1; i < fyfu.GetLength(0); i++)
            {
                tmp = tmp + "|" + fyfu[i, 0].ToString();
            }
            ((XmlElement)xN).SetAttribute("fy_arr", tmp);

            // The fu column follows the same layout, so xml_read can put each value back into the
            // same row.
            tmp = fyfu[0, 1].ToString();
            for (int i = 1; i < fyfu.GetLength(0); i++)
            {
                tmp = tmp + "|" + fyfu[i, 1].ToString();
            }
            ((XmlElement)xN).SetAttribute("fu_arr", tmp);
            
            return xN;
        }


        public void xml_read(XmlNode xN)
        {
            string strT = "";
            // Counts the attributes in reading order, from numero at 0 to fu_arr at 12, and is
            // shown in each error message to tell which one failed.
            int index = 0;
            // Each attribute is optional: a missing one keeps the current field value, and a
            // failed conversion shows a message box and reading goes on with the next attribute.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("classe") != null)
            {
                try
                {
                    classe = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("classe_esplicita") != null)
            {
                try
                {
                    classe_esplicita = xN.Attributes.GetNamedItem("classe_esplicita").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati acciaio.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            // Errors while reading descrizione are ignored without a message.
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception)
                {
                    
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    strT = xN.Attributes.GetNamedItem("tipo").Value;
                    tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("fy") != null)
            {
                try
                {
                    // fy and fuk are loaded as stored, without a call to calcola_fu_fy, which
                    // would later replace them from classe and tipo.
                    fy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fy").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("fuk") != null)
            {
                try
                {
                    fuk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fuk").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("gammaS") != null)
            {
                try
                {
                    gammaS = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaS").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("gammaJ") != null)
            {
                try
                {
                    gammaJ = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gammaJ").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("fyke") != null)
            {
                try
                {
                    fyk_esplicita = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fyke").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("fuke") != null)
            {
                try
                {
                    fuk_esplicita = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fuke").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("fy_arr") != null)
            {
                try
                {

                    strT = xN.Attributes.GetNamedItem("fy_arr").Value;

                    // Only as many rows as both the table and the parsed list hold are
                    // overwritten; extra values are ignored and rows without a value keep their
                    // current one.
                    double[] z = clFunctionsGen.Array_db_from_str(strT, new char[] { '|' }, true);

                    for (int i = 0; i < Math.Min(fyfu.GetLength(0), z.Length); i++)
                    {
                        fyfu[i, 0] = z[i];
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
            if (xN.Attributes.GetNamedItem("fu_arr") != null)
            {
                try
                {

                    strT = xN.Attributes.GetNamedItem("fu_arr").Value;

                    // Same rule for the fu column: rows beyond the parsed count keep their current
                    // value.
                    double[] z = clFunctionsGen.Array_db_from_str(strT, new char[] { '|' }, true);

                    for (int i = 0; i < Math.Min(fyfu.GetLength(0), z.Length); i++)
                    {
                        fyfu[i, 1] = z[i];
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati piastra.\n Errore in fase di lettura.\n" + index.ToString() + "\n" + ex.Message);
                }
            }
            index++;
           
        }
    }
}
