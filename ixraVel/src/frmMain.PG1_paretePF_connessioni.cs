using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region PG1: connessioni della parete

        /// <summary>
        /// The wall's connection pages: "connessioni" (drop-down "connessioni") and a log wall's
        /// pages (ListVoci_menu("connessioni")); each gives the parts that its checks read, as
        /// path in the wall, title and, for a part listed by its values, the field filter.
        /// "all" ("vedi tutto") is every part of a log wall's pages.
        /// </summary>
        private static readonly Dictionary<string, string[][]> PG1_paretePF_connessioni_parti = new Dictionary<string, string[][]>
        {
            { "connessioni", new[] { new[] { "Blocco_HoldDown", "holdown" },
                                     new[] { "connettore_holdown", "connettori holdown" },
                                     new[] { "piastra_tiedown", "tie-down", null },
                                     new[] { "connettore_tiedown", "connettori tie-down" },
                                     new[] { "connettore_scorrimento", "connettore a scorrimento" },
                                     new[] { "tirafondo_scorrimento", "ancoraggio del connettore a scorrimento", null } } },
            { "viti_taglio", new[] { new[] { "loghouse", "viti a taglio", "opt_viti_taglio|viti_taglio_passo" },
                                     new[] { "loghouse.connettore_bot_top", "vite a taglio" } } },
            { "scorrim", new[] { new[] { "XLam.connscorr_radice_ca", "" },
                                 new[] { "XLam.connscorr_dir_ca", "" },
                                 new[] { "connettore_scorrimento", "connettore a scorrimento" },
                                 new[] { "tirafondo_scorrimento", "ancoraggio del connettore a scorrimento", null },
                                 new[] { "loghouse.barra_filettata_extrem", "barra filettata di estremità" } } },
            { "log_sup", new[] { new[] { "loghouse.connettore_bot_top", "connettore log superiori" } } },
            { "maschiature", new[] { new[] { "loghouse.Maschiature_extra", "maschiature extra" } } },
            { "mont_rompitratta", new[] { new[] { "loghouse.Colonne_extra_rompitratta", "montanti rompitratta extra" } } },
            { "all", new string[0][] },
        };

        /// <summary>True for the voci of the wall's connection pages.</summary>
        private static bool PG1_paretePF_connessioni_voce(string voce)
        {
            return voce != null && PG1_paretePF_connessioni_parti.ContainsKey(voce);
        }

        /// <summary>
        /// Connection page voce of the wall: its parts that the checks read. The hold-down through
        /// its builder (which clears the grid), each connector appended by its own builder with
        /// its tags after the prefix "path:", the other parts by their values; an X-Lam wall's
        /// "connessioni" adds its sliding connections. A platform-frame or X-Lam wall shows
        /// "connessioni" for any of these voci, a log wall "all" for "connessioni". The page's tag
        /// "paretePF-N-voce" sends its edits to PG1_modifica_paretePF_connessioni.
        /// </summary>
        private void compila_PG1_paretePF_connessioni(clParete_PlatformFrame par, string voce)
        {
            if (par.tipo != 1) voce = "connessioni";
            else if (voce == "connessioni") voce = "all";
            List<string[]> parti = voce == "all"
                ? new[] { "viti_taglio", "scorrim", "log_sup", "maschiature", "mont_rompitratta" }.SelectMany(v => PG1_paretePF_connessioni_parti[v]).GroupBy(p => p[0]).Select(g => g.First()).ToList()
                : PG1_paretePF_connessioni_parti[voce].ToList();
            if (par.tipo == 2)
                foreach (FieldInfo f in typeof(clXLAM).GetFields().Where(x => x.FieldType == typeof(clconnessine_scorrimento)))
                    parti.Add(new[] { "XLam." + f.Name, "" });
            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1_oggetti.Clear();
            foreach (string[] p in parti)
            {
                object parte = PG1_oggetto_percorso(par, p[0]);
                if (parte == null) continue;
                if (parte is clBloccoPiastre)
                {
                    clBloccoPiastre b = (clBloccoPiastre)parte;
                    compila_PG1_bloccopiastre(0, b.numero, 0, b);
                    compila_msTV("paretePF", 0); // the builder set the strip for a joint's block
                    if (b.angolare != 1)
                    {
                        // a hold-down: the builder shows an angle's disposition only; the overturning check reads both
                        PropertyGridItem cat = PG1.AddCategory(p[1]);
                        PropertyGridItem it = cat.AddChildItem(PropertyItemType.Picker, "esiste", b.esiste);
                        it.Constraints.Add("NO", 0);
                        it.Constraints.Add("SI", 1);
                        it.Value = b.esiste;
                        it.Tag = "esiste";
                        it = cat.AddChildItem(PropertyItemType.Picker, "disposizione", b.angolare_disposizione);
                        for (int cc = 0; cc < b.angolare_disposizioni.Length; cc++) it.Constraints.Add(b.angolare_disposizioni[cc], cc);
                        it.Value = b.angolare_disposizione;
                        it.Tag = "angolare_disposizione";
                        cat.Expanded = true;
                    }
                }
                else if (parte is clConnettore)
                {
                    clConnettore c = (clConnettore)parte;
                    int n0 = PG1.Categories.Count;
                    compila_PG1_connettore_ref(ref c, false, p[0] + ":", "", false);
                    // the connector's categories titled by its part
                    for (int k = n0; k < PG1.Categories.Count; k++)
                        PG1.Categories[k].Caption = p[1] + " - " + PG1.Categories[k].Caption.Trim();
                }
                else if (parte is clconnessine_scorrimento)
                    PG1_paretePF_connessione_scorrimento(p[0].Substring("XLam.".Length), (clconnessine_scorrimento)parte);
                else if (parte is List<double[]>)
                {
                    List<double[]> l = (List<double[]>)parte;
                    PG1_paretePF_lista(p[1], "Maschiature_extra", "maschiatura", 505050, l.Count, new[,] { { "posizione [mm]", "0" }, { "lunghezza [mm]", "1" } },
                                       (i, j) => j < l[i].Length ? (object)l[i][j] : null);
                }
                else if (parte is List<clTrave>)
                {
                    List<clTrave> l = (List<clTrave>)parte;
                    PG1_paretePF_lista(p[1], "Colonne_extra_rompitratta", "montante", 506050, l.Count, new[,] { { "b [mm]", "b" }, { "h [mm]", "h" }, { "classe legno", "legno.classe" }, { "posizione [mm]", "dzc" } },
                                       (i, j) => new object[] { l[i].b, l[i].h, l[i].legno.classe, l[i].dzc }[j]);
                }
                else
                {
                    PG1_oggetti.Add(parte);
                    PropertyGridItem cat = PG1.AddCategory(p[1]);
                    PG1_aggiungi_campi(cat, parte, PG1_oggetti.Count - 1, p.Length > 2 ? p[2] : null);
                    cat.Expanded = true;
                }
            }
            PG1.Tag = "paretePF-" + par.numero.ToString() + "-" + voce;
        }

        /// <summary>A sliding connection: its option among opt_arr, archive element, disposition, spacing (rows "connscorr|field|member").</summary>
        private void PG1_paretePF_connessione_scorrimento(string campo, clconnessine_scorrimento c)
        {
            PropertyGridItem cat = PG1.AddCategory(c.descrizione == "" ? campo : c.descrizione);
            PropertyGridItem it = cat.AddChildItem(PropertyItemType.Picker, "soluzione", c.opt);
            for (int k = 0; c.opt_arr != null && k < c.opt_arr.Length; k++)
                if (c.opt_arr[k] != null) it.Constraints.Add(c.opt_arr[k], k);
            it.Value = c.opt;
            it.Tag = "connscorr|" + campo + "|opt";
            it = cat.AddChildItem(PropertyItemType.PropertyItemString, "elemento archivio", c.num_elemento_archivio.ToString());
            it.Tag = "connscorr|" + campo + "|num_elemento_archivio";
            it = cat.AddChildItem(PropertyItemType.PropertyItemString, "disposizione", c.disposizione.ToString());
            it.Tag = "connscorr|" + campo + "|disposizione";
            it = cat.AddChildItem(PropertyItemType.PropertyItemString, "passo max [mm]", c.passo_max.ToString());
            it.Tag = "connscorr|" + campo + "|passo_max";
            cat.Expanded = true;
        }

        /// <summary>
        /// A log wall's extra items (tenons, position and length; columns, section, timber and
        /// position): their number with the button that adds one (id), each item's values (rows
        /// "path|i|field") with the buttons that remove it (id + 1 + i) and make a column's
        /// columns (504051 + i), the ids of the first commit's PG1_InplaceButtonDown.
        /// </summary>
        private void PG1_paretePF_lista(string titolo, string percorso, string elemento, int id, int n, string[,] campi, Func<int, int, object> valore)
        {
            PropertyGridItem cat = PG1.AddCategory(titolo);
            PropertyGridItem it = cat.AddChildItem(PropertyItemType.PropertyItemString, "numero", n.ToString());
            it.Tag = "no";
            it.ReadOnly = true;
            it.AddInplaceButton(id).Caption = "aggiungi...";
            for (int i = 0; i < n; i++)
            {
                it = cat.AddChildItem(PropertyItemType.PropertyItemString, elemento + " " + (i + 1).ToString(), "");
                it.Tag = "no";
                if (id == 506050) it.AddInplaceButton(504051 + i).Caption = "crea montanti";
                it.AddInplaceButton(id + 1 + i).Caption = "elimina";
                for (int j = 0; j < campi.GetLength(0) && valore(i, j) != null; j++)
                    it.AddChildItem(PropertyItemType.PropertyItemString, campi[j, 0], Convert.ToString(valore(i, j))).Tag = percorso + "|" + i.ToString() + "|" + campi[j, 1];
                it.Expanded = true;
            }
            cat.Expanded = true;
        }

        /// <summary>
        /// An edit on the wall's connection page pagina (PG1.Tag "paretePF-N-pagina"): a connector's
        /// row ("path:row") goes to its handler PG1_change_connettore_ref, a sliding connection's to its
        /// value_changed (a wall type's reaching the walls of that type), the others to the field they
        /// name (the hold-down's rows, bare, to the hold-down); then the wall is checked again and the
        /// page filled again. False for another page.
        /// </summary>
        private bool PG1_modifica_paretePF_connessioni(string pagina, string voce, object value)
        {
            clParete_PlatformFrame par = parete_PF_glob;
            if (par == null || !PG1_paretePF_connessioni_voce(pagina)) return false;
            string[] v = voce.Split('|');
            int p = voce.IndexOf(':');
            if (voce.StartsWith("campo|")) PG1_imposta_campo(voce, value);
            else if (v[0] == "connscorr" && v.Length > 2)
            {
                clconnessine_scorrimento c = PG1_oggetto_percorso(par, "XLam." + v[1]) as clconnessine_scorrimento;
                if (c != null) c.value_changed(v[2], Convert.ToString(value), v[1], ref par, ref struttura_platformframe);
            }
            else if (v[0] == "Maschiature_extra" && v.Length > 2)
                par.loghouse.Maschiature_extra[clFunctionsGen.func_converti_string_to_int(v[1])][clFunctionsGen.func_converti_string_to_int(v[2])] = clFunctionsGen.func_converti_string_to_db(Convert.ToString(value));
            else if (v[0] == "Colonne_extra_rompitratta" && v.Length > 2)
                PG1_imposta_percorso(par.loghouse.Colonne_extra_rompitratta[clFunctionsGen.func_converti_string_to_int(v[1])], v[2], value);
            else if (p > 0)
            {
                clConnettore c = PG1_oggetto_percorso(par, voce.Substring(0, p)) as clConnettore;
                string riga = voce.Substring(p + 1);
                if (c == null) return true;
                if (riga.StartsWith("param|"))
                {
                    clParametro pr = clFunctionsGen.func_Find_parametro(riga.Substring("param|".Length), ref c.Parametri);
                    if (pr != null) pr.value = Convert.ToString(value);
                }
                else PG1_change_connettore_ref(ref c, riga, value);
            }
            else if (v[0] == "param" && v.Length > 1)
            {
                clParametro pr = clFunctionsGen.func_Find_parametro(v[1], ref par.Blocco_HoldDown.Parametri);
                if (pr != null) pr.value = Convert.ToString(value);
            }
            else if (!PG1_imposta_percorso(par.Blocco_HoldDown, voce, value)) return true;
            PG1_dopo_modifica("paretePF", par.numero);
            compila_PG1_paretePF(pagina);
            return true;
        }

        #endregion
    }
}
