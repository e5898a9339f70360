using System;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region PG1: pagine "geometria" della parete

        /// <summary>Fields of a timber member shown on the wall pages: b, h and esiste (the other names holding a b or an h left out).</summary>
        private const string campi_asta_parete = "b|h|esiste|!C|!c|!p|!i|!v|!f|!s|!L";

        /// <summary>
        /// The wall's "geometria" pages (the strip's drop-down, ms11-ms14): "geometria_parete" the
        /// wall (a log wall type with its logs and tenons), "geometria_pannello" the sheathing and
        /// its nail, "geometria_trave_montante" the plates and studs, "geometria_geometria_aperture"
        /// the openings, "geometria_cordoli" a log wall type's floor ring beam, root beam and top
        /// log (a placed log wall's top log), "geometria_parcalc" a log wall type's calculation and
        /// check options.
        /// </summary>
        private void compila_PG1_paretePF_geometria(clParete_PlatformFrame par, string voce)
        {
            string tag = "paretePF-" + par.numero.ToString(), n = " " + par.numero.ToString();
            switch (voce)
            {
                case "geometria_pannello":
                    compila_PG1_oggetti(tag, par, "pannello parete" + n, "pannell|tavolato_45|r_passo_chiod|!status|!numero_montanti",
                                        par.legno_pannello, "legno pannello", null);
                    compila_PG1_connettore_ref(ref par.chiodo, false, "chiodo.", tag, false);
                    return;
                case "geometria_trave_montante":
                    compila_PG1_oggetti(tag, par, "trave e montante parete" + n, "montant|trave_0|trave_intermedia|!status",
                                        par.trave, "trave", campi_asta_parete, par.trave.legno, "legno trave", "classe|!classe_",
                                        par.montante, "montante", campi_asta_parete, par.montante.legno, "legno montante", "classe|!classe_",
                                        par.trave_banchina, "trave di banchina", campi_asta_parete, par.trave_banchina.legno, "legno trave di banchina", "classe|!classe_",
                                        par.cordolo_solaio, "cordolo solaio", campi_asta_parete, par.cordolo_solaio.legno, "legno cordolo solaio", "classe|!classe_");
                    return;
                case "geometria_geometria_aperture":
                    {
                        object[] pagina = new object[3 * par.Aperture.Count];
                        for (int i = 0; i < par.Aperture.Count; i++)
                        {
                            pagina[3 * i] = par.Aperture[i];
                            pagina[3 * i + 1] = "apertura " + (i + 1).ToString();
                        }
                        compila_PG1_oggetti(tag, pagina);
                        return;
                    }
                case "geometria_cordoli":
                    if (par.tag != "std")
                    {
                        compila_PG1_oggetti(tag, par.loghouse, "log superiori", "last_log");
                        return;
                    }
                    compila_PG1_oggetti(tag, par.cordolo_solaio, "cordolo solaio", campi_asta_parete, par.cordolo_solaio.legno, "legno cordolo solaio", "classe|!classe_",
                                        par.trave_banchina, "trave radice", campi_asta_parete, par.loghouse, "log superiori", "last_log");
                    return;
                case "geometria_parcalc":
                    compila_PG1_oggetti(tag, par, "param. calcolo e verifica parete" + n, "opt|rbh_min",
                                        par.loghouse, "param. calcolo e verifica log", "opt");
                    return;
            }
            compila_PG1_oggetti(tag, par, "parete" + n, null, par.tipo == 1 && par.tag == "std" ? par.loghouse : null, "log e maschiature", null);
        }

        /// <summary>
        /// An edit of the nail's rows on the "pannello" page (compila_PG1_connettore_ref, prefix
        /// "chiodo."): the connector handler sets it, then the wall is checked as
        /// after the other edits and the page filled again. The generic rows ("campo|", "param|")
        /// and the other pages return false.
        /// </summary>
        private bool PG1_change_paretePF_geometria(string voce, object value)
        {
            clParete_PlatformFrame par = parete_PF_glob;
            if (par == null || vocePG_paretePF != "geometria_pannello" || voce.StartsWith("campo|") || voce.StartsWith("param|")) return false;
            PG1_change_connettore_ref(ref par.chiodo, voce.StartsWith("chiodo.") ? voce.Substring(7) : voce, value);
            PG1_dopo_modifica("paretePF", par.numero);
            compila_PG1_paretePF(vocePG_paretePF);
            return true;
        }

        #endregion
    }
}
