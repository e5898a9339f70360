using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region PG1: compilazione della griglia per l'elemento corrente

        /// <summary>Objects shown by the generic pages, by category index; their rows are tagged "campo|index|field".</summary>
        private List<object> PG1_oggetti = new List<object>();

        /// <summary>
        /// Fills the property grid for the element named by tag (the tree and view tags, e.g.
        /// "trave", "paretePF", "archivio_solai", "VisRis_1"); num1/num2 are the element numbers.
        /// Elements with their own compila_PG1_* page use it; the data pages of the project and
        /// of the structure list the object's values for editing.
        /// </summary>
        public void compila_PG1(string tag, int num1 = 0, int num2 = 0)
        {
            string key = tag ?? "";
            int p = key.IndexOf('|');
            if (p >= 0) key = key.Substring(0, p);
            clStruttura_platform_frame s = struttura_platformframe;
            PG1_oggetti.Clear();
            try
            {
                switch (key)
                {
                    case "dati_calcolo": // the tree's group nodes: no page of their own
                    case "datistruttura":
                    case "datidisegno":
                    case "archivio_componenti":
                    case "archivio_pareti":
                    case "":
                        PG1.Verbs.Clear();
                        PG1.Categories.Clear();
                        PG1.Tag = "";
                        PG1_oggetti.Clear();
                        return;
                    case "progetto":
                    case "dati progetto":
                    case "progetto_datigen":
                        compila_PG1_oggetti("progetto-0-0", Progetto, "dati progetto", null);
                        return;
                    case "settings":
                        compila_PG1_oggetti("settings-0", Progetto.settings, "impostazioni", null);
                        return;
                    case "tavole_esecutivi":
                        compila_PG1_oggetti("tavole_esecutivi-0", Progetto.settings, "tavole esecutivi", "tavole_dxf");
                        return;
                    case "param_stampa":
                        compila_PG1_oggetti("param_stampa-0", StampaSetting_Gen, "parametri di stampa", null);
                        return;
                    case "dati_calcolo_generali":
                        compila_PG1_oggetti("dati_calcolo_generali-0", Progetto.ParametriCalcolo, "dati di calcolo generali", "!vento_");
                        return;
                    case "dati_calcolo_vento":
                    case "vento_cp":
                        compila_PG1_oggetti(key + "-0", Progetto.ParametriCalcolo, "dati vento", "vento_");
                        {
                            // the wind conditions (vento_condizioni_imposta): one a direction, up to 4
                            int nvc = Progetto.ParametriCalcolo.vento_condizioni.Count;
                            PropertyGridItem cat = PG1.AddCategory("direzioni e condizioni di carico");
                            PropertyGridItem it = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "numero di condizioni", nvc);
                            for (int i = 0; i <= Math.Max(4, nvc); i++) it.Constraints.Add(i.ToString(), i);
                            it.Value = nvc;
                            it.Tag = "vento_condizioni";
                            cat.Expanded = true;
                        }
                        return;
                    case "dati_calcolo_neve":
                        compila_PG1_oggetti("dati_calcolo_neve-0", Progetto.ParametriCalcolo, "dati neve", "neve_");
                        return;
                    case "dati_calcolo_coeffparz":
                        compila_PG1_oggetti("dati_calcolo_coeffparz-0", Progetto.ParametriCalcolo.CoeffParziali, "coeff. parziali acciaio", "acciaio_",
                                            Progetto.ParametriCalcolo, "coeff. parziali legno", "colonna2018|gM_sism_2018");
                        return;
                    case "disegnodxf":
                    case "paramDXF2D":
                        compila_PG1_oggetti(key + "-0", Progetto.settings, "parametri disegno", "!tavole_|dxf_");
                        return;
                    case "parametri_sismici":
                    case "paramspettrali":
                        compila_PG1_oggetti(key + "-0", Progetto.ParametriCalcolo.classificazione_sismica, "parametri sismici", null,
                                            Progetto.ParametriCalcolo, "dati sisma", "sism");
                        return;
                    case "matlegno":
                    case "MatLegno":
                        compila_PG1_matlegno(num1, num2);
                        return;
                    case "piano":
                    case "piani":
                        if (s == null) return;
                        if (num1 == 0 && s.Piani.Count > 0) num1 = s.piano_attivo > 0 ? s.piano_attivo : s.Piani[0].numero;
                        compila_PG1_piano(num1);
                        return;
                    case "connettore":
                        compila_PG1_connettore(num1, num2);
                        return;
                    case "bloccopiastre":
                        if (UnioneGlob != null) compila_PG1_bloccopiastre(UnioneGlob.numero, num1, num2);
                        return;
                    case "bloccoancoraggio":
                        compila_PG1_bloccoancoraggio(UnioneGlob == null ? -1 : UnioneGlob.numero, num1, num2);
                        return;
                    case "foratura":
                        compila_PG1_foratura(num1, num2, 0);
                        return;
                    case "unione":
                    case "parametriunione":
                    case "paramUnione":
                        compila_PG1_parametriunione(num1);
                        return;
                    case "dati_generali_unione":
                        compila_PG1_DG_unione(num1, "");
                        return;
                    case "note_unione":
                    case "fuoco_unione":
                        compila_PG1_DG_unione(num1, key);
                        return;
                    case "traveDataFuoco":
                        {
                            clTrave t = PG1_elemento_pagina(key, num1) as clTrave;
                            clFunctionsGen.compila_PG1_trave_dati_fuoco(ref t, ref PG1, ref UnioneGlob);
                            return;
                        }
                    case "carichitrave":
                        if (UnioneGlob != null) compila_PG1_carichiTrave(UnioneGlob.numero, num2, num1);
                        return;
                    case "carsoltrave":
                        if (UnioneGlob == null) return;
                        compila_PG1_trave(num1, UnioneGlob.numero);
                        PG1.Tag = "carsoltrave-" + num1.ToString();
                        compila_msTV("carsoltrave", num1); // the page's own strip (STAMPA RELAZIONE), after the beam's strip set above
                        return;
                    case "asta_legno":
                        if (asta_legno_glob != null) compila_PG1_asta_legno(ref asta_legno_glob, num2);
                        return;
                    case "trave":
                    case "pilastro":
                        if (Glob_mode == "nodi" && UnioneGlob != null && key == "trave")
                        {
                            compila_PG1_trave(num1, UnioneGlob.numero);
                            return;
                        }
                        if (s != null && num1 > 0)
                        {
                            clTrave t = (key == "pilastro" ? s.Pilastri : s.Travi).Find(x => x.numero == num1);
                            if (t != null) asta_legno_glob = t;
                        }
                        if (asta_legno_glob != null) compila_PG1_asta_legno(ref asta_legno_glob, 0);
                        return;
                    case "astaCA":
                        compila_PG1_astaCA(num1);
                        return;
                    case "astaGen":
                        compila_PG1_astaGen(num1);
                        return;
                    case "saldatura":
                        compila_PG1_saldatura(SaldaturaGlob == null ? num1 : SaldaturaGlob.numero, num2, "saldatura");
                        return;
                    case "archiviosezionelog":
                        compila_PG1_ArchivioSezioniLog("", num1);
                        return;
                    case "addnewarchivioangolare":
                        compila_PG1_ArchivioAngolare("new", "ANGOLARI");
                        return;
                    case "paretePF":
                    case "pareti":
                        if (s == null) return;
                        if (num1 > 0)
                        {
                            clParete_PlatformFrame par = s.Pareti.Find(x => x.numero == num1);
                            if (par != null) parete_PF_glob = par;
                        }
                        if (parete_PF_glob == null && s.Pareti.Count > 0) parete_PF_glob = s.Pareti[0];
                        compila_PG1_paretePF(vocePG_paretePF);
                        return;
                    case "strutturaPF":
                        if (s != null) compila_PG1_oggetti("strutturaPF-0", s, "struttura", "!IS_|!status_|!csic_|!x");
                        return;
                    case "input_semplificato":
                        if (s != null) compila_PG1_oggetti("input_semplificato-0", s, "input semplificato", "IS_");
                        return;
                    case "import_da_dxf":
                        compila_PG1_oggetti("import_da_dxf-0", Progetto, "import da DXF", "dxf|layer_import",
                                            s, "struttura", "dxf_");
                        return;
                    case "fondazione":
                        if (s != null) compila_PG1_oggetti("fondazione-0", s.fondazione_ca, "fondazione c.a.", null, s, "cordolo", "fondazione_|q_fondazione");
                        return;
                    case "filifissi":
                    case "filofisso":
                    case "filifissi_trasla":
                        if (s == null) return;
                        compila_PG1_elemento_lista(key, s.Fili, num1, "filo fisso");
                        return;
                    case "archivio_solai":
                    case "verifica_solaio":
                        if (s == null) return;
                        compila_PG1_elemento_lista(key, s.SolaiLegno, num1, "solaio");
                        return;
                    case "condizioni_carico":
                        if (s == null) return;
                        compila_PG1_elemento_lista(key, s.Condizioni_Carico, num1, "condizione di carico");
                        return;
                    case "combinazioni_carico":
                        if (s == null) return;
                        compila_PG1_elemento_lista(key, s.Combinazioni_Carico, num1, "combinazione di carico");
                        return;
                    case "archivio_angolari_scorrimento":
                        if (s == null) return;
                        compila_PG1_elemento_lista(key, s.Archivio_Angolari_scorrimento, num1, "angolare a taglio");
                        return;
                    case "archivio_piastre_taglio":
                        if (s == null) return;
                        compila_PG1_elemento_lista(key, s.Archivio_piastre_taglio, num1, "piastra a taglio");
                        return;
                    case "archivio_holdown":
                    case "archivio_tiedown":
                    case "archivio_connettori_htd":
                    case "archivio_tirafondi":
                    case "archivio_connettori_scorrimento":
                        {
                            // an item of the structure's component archives, by its own builder; the archive's node (-0) clears the grid
                            object el = num1 > 0 ? PG1_elemento_pagina(key, num1) : null;
                            clConnettore ca = el as clConnettore;
                            if (el == null) goto case "";
                            if (el is clBloccoPiastre) compila_PG1_bloccopiastre(0, num1, 0, (clBloccoPiastre)el);
                            else if (ca != null) compila_PG1_connettore_ref(ref ca, true, "", key, true);
                            else compila_PG1_oggetti(key, el, (key == "archivio_tiedown" ? "tie-down" : key == "archivio_tirafondi" ? "ancoraggio" : "connettore a scorrimento") + " n. " + num1.ToString(), null);
                            PG1.Tag = key + "-" + num1.ToString();
                            return;
                        }
                    case "VisRis_1":
                        compila_PG1_VisRis();
                        return;
                    case "capriata":
                    case "capriata_tipo":
                        compila_PG1_capriata(num1, key);
                        return;
                }
            }
            catch (Exception ex)
            {
                if (modeTest) MessageBox.Show("Errore nella compilazione della griglia (" + tag + "):\n" + ex.Message);
            }
        }

        /// <summary>
        /// One category per object (given as object, title, field filter triples) listing its
        /// numbers, texts and switches. A filter is a '|' list of name prefixes; a prefix starting
        /// with '!' excludes, a bare word matches anywhere in the name.
        /// </summary>
        private void compila_PG1_oggetti(string tag, params object[] oggetti_titoli_filtri)
        {
            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            butPG1.Visible = false;
            buttonPG1.Visible = false;
            PG1.Tag = tag;
            PG1_oggetti.Clear();
            for (int i = 0; i + 1 < oggetti_titoli_filtri.Length; i += 3)
            {
                object obj = oggetti_titoli_filtri[i];
                if (obj == null) continue;
                string titolo = (string)oggetti_titoli_filtri[i + 1];
                string filtro = i + 2 < oggetti_titoli_filtri.Length ? (string)oggetti_titoli_filtri[i + 2] : null;
                PG1_oggetti.Add(obj);
                PropertyGridItem cat = PG1.AddCategory(titolo);
                PG1_aggiungi_campi(cat, obj, PG1_oggetti.Count - 1, filtro);
                cat.Expanded = true;
                FieldInfo fp = obj.GetType().GetField("Parametri");
                if (fp != null && fp.GetValue(obj) is List<clParametro>)
                {
                    List<clParametro> par = (List<clParametro>)fp.GetValue(obj);
                    compila_PG1_parametri(ref par, "param");
                }
            }
        }

        private static bool PG1_campo_nel_filtro(string nome, string filtro)
        {
            if (string.IsNullOrEmpty(filtro)) return true;
            bool incluso = false, inclusioni = false;
            foreach (string f in filtro.Split('|'))
            {
                if (f.StartsWith("!"))
                {
                    if (nome.StartsWith(f.Substring(1))) return false;
                    continue;
                }
                inclusioni = true;
                if (nome.StartsWith(f) || nome.Contains(f)) incluso = true;
            }
            return incluso || !inclusioni;
        }

        private void PG1_aggiungi_campi(PropertyGridItem cat, object obj, int indice, string filtro)
        {
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!PG1_campo_nel_filtro(f.Name, filtro)) continue;
                Type t = f.FieldType;
                object v = f.GetValue(obj);
                PropertyGridItem it;
                if (t == typeof(bool))
                {
                    it = cat.AddChildItem(PropertyItemType.PropertyItemEnum, f.Name, (bool)v ? 1 : 0);
                    it.Constraints.Add("NO", 0);
                    it.Constraints.Add("SI", 1);
                    it.Value = (bool)v ? 1 : 0;
                }
                else if (t == typeof(int) || t == typeof(double) || t == typeof(string) || t == typeof(short) || t == typeof(long) || t == typeof(float))
                {
                    it = cat.AddChildItem(PropertyItemType.PropertyItemString, f.Name, Convert.ToString(v));
                    if (f.Name == "numero") it.ReadOnly = true;
                }
                else continue;
                it.Tag = "campo|" + indice.ToString() + "|" + f.Name;
            }
        }

        /// <summary>Writes an edited row of a generic page back into its object's field.</summary>
        private bool PG1_imposta_campo(string voce, object value)
        {
            string[] v = voce.Split('|');
            if (v.Length < 3) return false;
            int i = clFunctionsGen.func_converti_string_to_int(v[1]);
            if (i < 0 || i >= PG1_oggetti.Count) return false;
            return PG1_imposta_valore(PG1_oggetti[i], v[2], value);
        }

        private bool PG1_imposta_valore(object obj, string nome, object value)
        {
            FieldInfo f = obj.GetType().GetField(nome, BindingFlags.Public | BindingFlags.Instance);
            if (f == null) return false;
            string sv = value == null ? "" : value.ToString();
            Type t = f.FieldType;
            if (t == typeof(string)) f.SetValue(obj, sv);
            else if (t == typeof(int)) f.SetValue(obj, clFunctionsGen.func_converti_string_to_int(sv));
            else if (t == typeof(short)) f.SetValue(obj, (short)clFunctionsGen.func_converti_string_to_int(sv));
            else if (t == typeof(long)) f.SetValue(obj, (long)clFunctionsGen.func_converti_string_to_int(sv));
            else if (t == typeof(double)) f.SetValue(obj, clFunctionsGen.func_converti_string_to_db(sv));
            else if (t == typeof(float)) f.SetValue(obj, (float)clFunctionsGen.func_converti_string_to_db(sv));
            else if (t == typeof(bool)) f.SetValue(obj, sv == "1" || sv.ToLower() == "true" || sv.ToUpper() == "SI");
            else return false;
            return true;
        }

        /// <summary>"numero combinazioni" of a load page: new loads (the first free numbers) are added or the last ones removed.</summary>
        private void PG1_imposta_num_carichi(List<clCarico> carichi, object value)
        {
            int n = Math.Max(0, clFunctionsGen.func_converti_string_to_int(Convert.ToString(value)));
            while (carichi.Count > n) carichi.RemoveAt(carichi.Count - 1);
            while (carichi.Count < n) carichi.Add(new clCarico { numero = clFunctionsGen.get_num_new_carico(ref carichi) });
        }

        /// <summary>Page of the element numbered num (the first one for 0) of a structure list.</summary>
        private void compila_PG1_elemento_lista<T>(string key, List<T> lista, int num, string titolo)
        {
            object el = null;
            foreach (T x in lista)
            {
                FieldInfo f = typeof(T).GetField("numero");
                if (el == null && num <= 0) el = x;
                if (f != null && Convert.ToInt32(f.GetValue(x)) == num) { el = x; break; }
            }
            if (el == null && lista.Count > 0) el = lista[0];
            int n = 0;
            if (el != null && typeof(T).GetField("numero") != null) n = Convert.ToInt32(typeof(T).GetField("numero").GetValue(el));
            compila_PG1_oggetti(key + "-" + n.ToString(), el, titolo + " " + n.ToString(), null);
        }

        /// <summary>Result view choices: level (1 summary, 2 detail), combination and type of check.</summary>
        private void compila_PG1_VisRis()
        {
            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.Tag = "VisRis_1";
            PG1_oggetti.Clear();
            PropertyGridItem cat = PG1.AddCategory("visualizzazione risultati");
            PropertyGridItem it = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "livello", VisRis_liv);
            it.Constraints.Add("sintesi", 1);
            it.Constraints.Add("dettaglio", 2);
            it.Value = VisRis_liv;
            it.Tag = "VisRis_liv";
            it = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "combinazione", VisRis_combn_num);
            it.Constraints.Add("inviluppo", 0);
            if (struttura_platformframe != null)
                foreach (clCombinazioneCarico c in struttura_platformframe.Combinazioni_Carico)
                    it.Constraints.Add(c.numero.ToString() + " " + c.descrizione, c.numero);
            it.Value = VisRis_combn_num;
            it.Tag = "VisRis_combn_num";
            it = cat.AddChildItem(PropertyItemType.PropertyItemEnum, "verifica", VisRis_verifica);
            for (int i = 0; i < VisRis_Verifiche_tipi.Length; i++) it.Constraints.Add(VisRis_Verifiche_tipi[i], i);
            it.Value = VisRis_verifica;
            it.Tag = "VisRis_verifica";
            cat.Expanded = true;
        }

        private void compila_PG1_astaCA(int num)
        {
            if (UnioneGlob == null) return;
            clAstaCA a = UnioneGlob.asteCA.Find(x => x.numero == num);
            if (a == null) return;
            PG1.Verbs.Clear();
            clFunctionsGen.compila_PG1_astaCA(ref a, ref PG1, "full", "", true);
        }

        /// <summary>A generic member of a joint: the page of its timber, steel or concrete member by tipo_asta.</summary>
        private void compila_PG1_astaGen(int num)
        {
            if (UnioneGlob == null) return;
            clAstaGen a = UnioneGlob.aste_gen.Find(x => x.numero == num);
            if (a == null) return;
            PG1.Verbs.Clear();
            string tag = "astaGen-" + a.numero.ToString();
            if (a.tipo_asta == 1 || a.tipo_asta == 4)
                clFunctionsGen.compila_PG1_astaAcciaio(ref a, ref a.asta_acciaio, ref PG1, "full", tag, true);
            else if (a.tipo_asta == 2)
            {
                clFunctionsGen.compila_PG1_astaCA(ref a.asta_ca, ref PG1, "full", tag, true);
                PG1.Tag = tag + "-ca";
            }
            else
            {
                clFunctionsGen.compila_PG1_astaLegno(ref a.asta_legno, ref PG1, "full", tag, true, ref ArchivioMaterialeLegno);
                PG1.Tag = tag + "-legno";
            }
            clFunctionsGen.compila_PG1_astaGen_carichi(ref a, 0, ref PG1, "full", tag, false);
        }

        /// <summary>Anchor block page; numero 1000 is the anchor being added.</summary>
        private void compila_PG1_bloccoancoraggio(int numUnione, int numero, int numAncoraggio)
        {
            clUnione u = numUnione > 0 ? func_Find_unione(numUnione, ref unioni) : UnioneGlob;
            if (u == null) u = UnioneGlob;
            if (u == null) return;
            clBloccoAncoraggio b = u.BlocchiAncoraggio.Find(x => x.numero == numAncoraggio);
            if (b == null && u.BlocchiAncoraggio.Count > 0 && numAncoraggio <= 0) b = u.BlocchiAncoraggio[0];
            if (b == null) return;
            compila_PG1_oggetti("bloccoancoraggio-" + b.numero.ToString(), b, "blocco di ancoraggio " + b.numero.ToString(), null,
                                b.tirafondo, "tirafondo", null, b.contropiastra, "contropiastra", "b|h|s|esiste");
        }

        /// <summary>Weld page: the weld (mode "saldatura") or its loads (mode "carichi").</summary>
        private void compila_PG1_saldatura(int numero, int num2, string mode)
        {
            if (SaldaturaGlob == null) return;
            if (mode == "carichi")
            {
                // the weld's load options, the number of loads, and one category a load with the forces that the weld's check reads
                List<object> pagina = new List<object> { SaldaturaGlob, "carichi saldatura", "F|M|N|V|car" };
                foreach (clCarico c in SaldaturaGlob.Carichi)
                    pagina.AddRange(new object[] { c, "carico " + c.numero.ToString(), "numero|Fx|Fy|Fz|Mx|My|Mz" });
                compila_PG1_oggetti("saldatura-" + numero.ToString() + "-carichi", pagina.ToArray());
                PropertyGridItem it = PG1.Categories[0].AddChildItem(PropertyItemType.NumberItem, "numero combinazioni", SaldaturaGlob.Carichi.Count);
                it.Tag = "saldatura|numcombinazioni";
                return;
            }
            compila_PG1_oggetti("saldatura-" + numero.ToString(), SaldaturaGlob, "saldatura " + numero.ToString(), "!F|!M|!car");
        }

        /// <summary>The load numbered num of the joint (node loads).</summary>
        private void compila_PG1_carichiunione(int numUnione, int numCarico)
        {
            clUnione u = func_Find_unione(numUnione, ref unioni);
            if (u == null) u = UnioneGlob;
            if (u == null) return;
            compila_PG1_elemento_lista("carichiunione", u.carichiNodo, numCarico, "carico");
        }

        /// <summary>Page of the selected platform-frame / log / X-Lam wall (parete_PF_glob).</summary>
        private void compila_PG1_paretePF(string voce)
        {
            clParete_PlatformFrame par = parete_PF_glob;
            if (par == null) return;
            if (voce == null || voce == "") voce = vocePG_paretePF;
            vocePG_paretePF = voce;
            compila_msTV("paretePF", 0); // the strip of the current wall (parete_PF_glob), as its handlers read it
            imposta_toolbar_PF("paretePF", par.numero); // the wall strip's commands for this wall
            if (voce == "carichi")
                compila_PG1_oggetti("paretePF-" + par.numero.ToString(), par, "parete " + par.numero.ToString(), "numero|nome|descrizione|piano|carich|q");
            else if (voce == "geometria_pareti")
                compila_PG1_oggetti("paretePF-" + par.numero.ToString(), par, "geometria parete " + par.numero.ToString(), "numero|nome|Pin|b|h|s_|alfa|piano|tipo");
            else if (voce.StartsWith("geometria_"))
                compila_PG1_paretePF_geometria(par, voce);
            else if (PG1_paretePF_connessioni_voce(voce)) compila_PG1_paretePF_connessioni(par, voce);
            else
                compila_PG1_oggetti("paretePF-" + par.numero.ToString(), par, "parete " + par.numero.ToString(), null);
            // a wall being added ("pareti|add"): VD2_Click adds it once its two grid points are picked
            if (par.tag == "new") PG1.Tag = "paretePF-9999-" + voce;
        }

        #endregion

        #region PG1: modifiche

        /// <summary>
        /// Every edit in the property grid: PG1.Tag names the page ("trave-3", "connettore-2",
        /// "paretePF-5", ...) and the row's Tag the value. The value goes to the element, then
        /// the joint or wall is checked again when automatic checking is on, and the page is
        /// filled again.
        /// </summary>
        private void PG1_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            if (e == null || e.item == null || e.item.Tag == null) return;
            string voce = e.item.Tag.ToString();
            if (voce == "no" || voce == "") return;
            object value = e.item.Value;
            string tg = PG1.Tag == null ? "" : PG1.Tag.ToString();
            string key = tg.Split(new char[] { '-', '|' })[0];
            string[] parti = tg.Split('-');
            int n1 = parti.Length > 1 ? clFunctionsGen.func_converti_string_to_int(parti[1]) : 0;
            clUnione u = UnioneGlob;
            try
            {
                if (key == "paretePF" && PG1_change_paretePF_geometria(voce, value)) return;
                if (key == "paretePF" && parti.Length > 2 && PG1_modifica_paretePF_connessioni(parti[2], voce, value)) return;
                if (voce.StartsWith("campo|"))
                {
                    if (!PG1_imposta_campo(voce, value)) return;
                    PG1_dopo_modifica(key, n1);
                    return;
                }
                if (voce.StartsWith("param|") || voce.StartsWith("paramUnione|"))
                {
                    List<clParametro> par = PG1_parametri_correnti(key, n1);
                    clParametro pr = par == null ? null : clFunctionsGen.func_Find_parametro(voce.Substring(voce.IndexOf('|') + 1), ref par);
                    if (pr != null) pr.value = value == null ? "" : value.ToString();
                    PG1_dopo_modifica(key, n1);
                    return;
                }
                switch (key)
                {
                    case "trave":
                    case "carsoltrave":
                        {
                            if (u == null) return;
                            clTrave t = clFunctionsGen.func_Find_trave_legno("", n1, ref u.travi);
                            PG1_modifica_trave(voce, ref t, value, ref e);
                            PG1_dopo_modifica("unione", u.numero);
                            compila_PG1(key, n1, 0);
                            return;
                        }
                    case "carichitrave":
                        {
                            // page "carichitrave|joint|beam|load", rows "carichitrave|load|field" (load -1000: the fire check's forces)
                            string[] pt = tg.Split('|'), pv = voce.Split('|');
                            if (u == null || pt.Length < 4) return;
                            clTrave t = clFunctionsGen.func_Find_trave_legno("", clFunctionsGen.func_converti_string_to_int(pt[2]), ref u.travi);
                            if (t == null) return;
                            int nc = clFunctionsGen.func_converti_string_to_int(pt[3]);
                            int ic = clFunctionsGen.func_converti_string_to_int(pv.Length > 1 ? pv[1] : "");
                            clCarico c = ic == -1000 ? t.carico_fuoco : (ic >= 0 && ic < t.carichi.Count ? t.carichi[ic] : null);
                            string campo = pv[pv.Length - 1];
                            if (campo == "numcombinazioni") PG1_imposta_num_carichi(t.carichi, value);
                            else if (campo == "selcarico") nc = clFunctionsGen.func_converti_string_to_int(Convert.ToString(value));
                            else if (pv[0] == "carichi_nodo_stampa_num_max") PG1_imposta_valore(u, pv[0], value);
                            else if (pv[0] == "scostamenti_Psoll") PG1_imposta_percorso(t, "scostamenti_Psoll_" + pv[1], value);
                            else if (c == null || !PG1_imposta_valore(c, campo, value)) PG1_imposta_valore(t, campo, value);
                            if (nc >= t.carichi.Count) nc = t.carichi.Count - 1;
                            PG1_dopo_modifica("unione", u.numero);
                            compila_PG1_carichiTrave(u.numero, nc, t.numero);
                            return;
                        }
                    case "saldatura":
                        if (voce != "saldatura|numcombinazioni" || SaldaturaGlob == null) break;
                        PG1_imposta_num_carichi(SaldaturaGlob.Carichi, value);
                        compila_PG1_saldatura(SaldaturaGlob.numero, 0, "carichi");
                        return;
                    case "asta_legno":
                        PG1_modifica_trave(voce, ref asta_legno_glob, value, ref e);
                        if (Glob_mode == "struttura_PF") disegna_asta_3D(asta_legno_glob, ref VD2, false, true);
                        compila_PG1_asta_legno(ref asta_legno_glob, 0);
                        return;
                    case "trave_capriata":
                        {
                            // a truss member's page "trave_capriata-<member>-<truss>": its rows as an asta_legno page's, then the truss computed again
                            clTrave t = Capriata_glob == null ? null : clFunctionsGen.func_Find_trave_legno("", n1, ref Capriata_glob.travi);
                            if (t == null) return;
                            PG1_modifica_trave(voce, ref t, value, ref e);
                            verifica_geometria_capriata(ref Capriata_glob, VerificaAutomatica ? 1 : 0, 0);
                            compila_PG1_asta_legno(ref t, 0);
                            return;
                        }
                    case "matlegno":
                        PG1_change_MaterialeLegno(voce, n1, value);
                        return;
                    case "dati_calcolo_vento":
                    case "vento_cp":
                        if (voce != "vento_condizioni") return;
                        Progetto.ParametriCalcolo.vento_condizioni_imposta(clFunctionsGen.func_converti_string_to_int(Convert.ToString(value)));
                        PG1_dopo_modifica(key, n1);
                        return;
                    case "connettore":
                        {
                            if (u == null) return;
                            clConnettore c = func_find_connettore("", n1, ref u.bulloni);
                            if (c == null) return;
                            PG1_change_connettore_ref(ref c, voce, value);
                            PG1_dopo_modifica("unione", u.numero);
                            compila_PG1_connettore(n1, 0);
                            return;
                        }
                    case "astaGen":
                        if (u == null) return;
                        PG1_change_astaGen(voce, n1, u.numero, value, ref e);
                        PG1_dopo_modifica("unione", u.numero);
                        return;
                    case "astaCA":
                        if (u == null) return;
                        PG1_change_astaCA(voce, n1, u.numero, value);
                        PG1_dopo_modifica("unione", u.numero);
                        return;
                    case "bloccoancoraggio":
                        PG1_change_bloccoAncoraggio(voce, n1, value);
                        PG1_dopo_modifica("unione", u == null ? 0 : u.numero);
                        return;
                    case "archivio_connettori_htd":
                        {
                            clConnettore c = PG1_elemento_pagina(key, n1) as clConnettore;
                            if (c == null) return;
                            PG1_change_connettore_ref(ref c, voce, value);
                            PG1_dopo_modifica(key, n1);
                            return;
                        }
                    case "archiviosezionelog":
                        {
                            clSezione sz = SezioneGlob != null && SezioneGlob.numero == n1 ? SezioneGlob : ArchivioSezioniLog.Find(x => x.numero == n1);
                            if (sz == null) return;
                            clFunctionsGen.PG1_change_sezione(ref sz, voce, value, ref e);
                            return;
                        }
                    case "archiviocomponente":
                        {
                            // page "archiviocomponente|archive-id", rows tagged with the positions of the shown nodes ("1|0"); a list row gives its text
                            string[] pa = tg.Substring(key.Length + 1).Split(new char[] { '-' }, 2);
                            if (pa.Length < 2) return;
                            func_xml_archivio_componenti_update(pa[0], pa[1], voce, e.item.Constraints.Count > 0 ? e.item.MaskedText : Convert.ToString(value));
                            return;
                        }
                    case "astaAcciaio":
                        {
                            if (u == null) return;
                            clAstaAcciaio aa = u.aste_acciaio.Find(x => x.numero == n1);
                            if (aa == null) return;
                            clFunctionsGen.PG1_change_astaAcciaio(ref aa, voce, value, ref e);
                            PG1_dopo_modifica("unione", u.numero);
                            return;
                        }
                    case "VisRis_1":
                        {
                            int iv = clFunctionsGen.func_converti_string_to_int(value == null ? "0" : value.ToString());
                            if (voce == "VisRis_liv") VisRis_liv = iv;
                            if (voce == "VisRis_combn_num") VisRis_combn_num = iv;
                            if (voce == "VisRis_verifica" && iv >= 0 && iv < VisRis_Verifiche_tipi.Length) VisRis_verifica = iv;
                            visualizza_risultati_struttura_PF(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[VisRis_verifica]);
                            return;
                        }
                }
                // the truss pages: the truss's own handler (cm to mm, its checks, the ridge beam); the second ridge
                // beam's rows ("colmo2.<field>") to the first commit's beam handler, as that handler does the ridge
                // beam's; the rows it has no case for (the load conditions "condizione.<field>-N", the combinations
                // "combinazione.<field>-N", the rigid ends, the automatic floor length, the lateral rafters' layout,
                // the truss's descrizione and nome, the seismic, print and notes rows of its joint unione0; not on the
                // connector pages, whose nome and descrizione are the connector's) take the field as the builder reads
                // it: of the condition N (durata: of its load), of the combination N (durata: its idurata_car_min; a
                // coefficient "combinazione.coeff_comb-i", item i, of the combination whose row "comb. n. N" holds it
                // under its 4th row "coeff. comb."), else of the truss, else of unione0; the plates page's rows (its
                // steel) of unione0's plate block, as a joint's plate-block page;
                // then the truss computed again (through the solver when automatic checking is on)
                if (key.StartsWith("capriata"))
                {
                    if (Capriata_glob == null) return;
                    string[] pv = voce.Split('-');
                    clCondizioneCarico cnd = voce.StartsWith("condizione.") ? Capriata_glob.Condizioni_Carico.Find(x => x.numero.ToString() == pv[pv.Length - 1]) : null;
                    clCombinazioneCarico cmb = voce.StartsWith("combinazione.") ? Capriata_glob.Combinazioni_Carico.Find(x => pv[0] != "combinazione.coeff_comb" ? x.numero.ToString() == pv[1]
                        : PG1.FindItem("comb. n. " + x.numero).Childs[3].Childs[e.item.Index] == e.item) : null;
                    if (cnd != null) { if (!PG1_imposta_percorso(cnd, pv[0].Substring(11), value) && !PG1_imposta_percorso(cnd.carico, pv[0].Substring(11), value)) return; }
                    else if (cmb != null) { if (!PG1_imposta_percorso(cmb, pv[0] == "combinazione.durata" ? "idurata_car_min" : pv[0] == "combinazione.coeff_comb" ? "coeff_comb_" + pv[1] : pv[0].Substring(13), value)) return; }
                    else if (key == "capriata_piastre") { if (!PG1_imposta_percorso(Capriata_glob.unione0.blocchiPiastre[0], voce, value)) return; }
                    else if (voce.StartsWith("colmo2.")) clFunctionExtra.PG1_value_changed_trave_limited(ref Capriata_glob.colmo2, ref PG1, new[] { voce.Substring(7) }, parti, Glob_mode, ref e, ref VD1, ref VD2);
                    else if (!key.StartsWith("capriata_connettor") && "|opt_tratti_rigidi|Lsolai_puntoni_auto|puntone_laterale.forma|descrizione|nome|gM_sism_2018|beta_cicl_sism|stampa_relazione|stampa_num_max_verifiche|carichi_nodo_stampa_num_max|note|note_stampa|prescrizioni|prescrizioni_stampa|appunti|stampa_dxf_tavole|".Contains("|" + voce + "|"))
                    { if (!PG1_imposta_percorso(Capriata_glob, voce, value) && !PG1_imposta_percorso(Capriata_glob.unione0, voce, value)) return; }
                    else if (clFunctionExtra.PG1_value_changed_capriata(ref Capriata_glob, ref Progetto, ref struttura_platformframe, ref PG1, pv, parti, Glob_mode, ref e, ref VD1, ref VD2) == 0) return;
                    verifica_geometria_capriata(ref Capriata_glob, VerificaAutomatica ? 1 : 0, 0);
                    compila_PG1_capriata(Capriata_glob.numero, key);
                    return;
                }
                // the other pages: the row's tag names the element's field ("angolare_s",
                // "acciaio_piastre.fyk", "scostamenti_z_sup_0" or "fuoco_esposizione_lato|0" for an array item,
                // "classe_servizio-1" with the storey's number), in mm where its caption shows [cm] or [m],
                // then the page filled again; the joint's render row shows the index of its text in VisRender_array
                object el = PG1_elemento_pagina(key, n1);
                string um = e.item.Caption ?? "";
                if (um.EndsWith("[cm]") || um.EndsWith("[m]")) value = clFunctionsGen.func_converti_string_to_db(Convert.ToString(value)) * (um.EndsWith("[cm]") ? 10 : 1000);
                clPiano pn = el as clPiano; // a storey's new height moves the storeys above it (and its own top)
                if (pn != null && voce == "h_interpiano") clFunctionsGen.piani_ricalcola_da_interpiano((double)value, ref pn, struttura_platformframe.Piani);
                if (voce == "default_Vis3D_render") { int ir = clFunctionsGen.func_converti_string_to_int(Convert.ToString(value)); value = ir < 0 ? "" : clFunctionsGen.VisRender_array[ir]; }
                if (el != null && PG1_imposta_percorso(el, voce.Split('-')[0], value)) { PG1_dopo_modifica(key, n1); compila_PG1(key, n1, 0); }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile assegnare il valore '" + Convert.ToString(value) + "' (" + voce + "):\n" + ex.Message, "dati", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>The rows that the form's own member handler (PG1_change_trave_ref) has a case for.</summary>
        private const string PG1_voci_trave_ref = "|CDS_asta3D_piano_2|CDS_asta3D_numero_2|tipo_2|asta.numero_search|classe_servizio|descrizione|nome|esiste|forma|priorita_taglio|classe|legno.classe|Rxy|Rxz|b|h|L|alfa_rifollamento|CDS_asta3D_num|CDS_asta3D_piano|CDS_asta3D_tipo|CDS_asta2D_num|CDS_nodoIn|Ry|scostamenti_fili_0|scostamenti_fili_1|scostamenti_fili_2|scostamenti_fili_3|scostamenti_z_sup_0|scostamenti_z_sup_1|PinX|PinY|PinZ|PfinX|PfinY|PfinZ|freccia_rLsplim|freccia_rLsplim_el|freccia_def_taglio|";

        /// <summary>The rows that no member handler has a case for: the member's field their tag names (a dotted path: its X-Lam section's).</summary>
        private const string PG1_voci_trave_campo = "|capriata_numero|SezXlam.tavola_h|SezXlam.primo_strato_verticale|";

        /// <summary>
        /// A row of a timber member's page (a joint's beam, a post) to the handler that has a case for it: the form's
        /// own for its rows and an imported member's check options (AstaU_); the first commit's beam handler for the
        /// others (check options, section rotations in degrees, Rz, curved beam, floor loads, material type) and for
        /// the material (legno_).
        /// The beam handler's answers: fill the page again (the callers do, after every edit); look the member's data
        /// up (for CDS_nodoIn only, a row of the form's own, which does it). The rows of PG1_voci_trave_campo set the
        /// field their tag names. An X-Lam floor's thickness makes its layers again with the same count, its number of
        /// layers ("5 strati") with the same total thickness; layer i ("40 mm") counts from 1.
        /// </summary>
        private void PG1_modifica_trave(string voce, ref clTrave t, object value, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            clTrave t2 = null;
            string sv = Convert.ToString(value).Split(' ')[0];
            if (PG1_voci_trave_ref.Contains("|" + voce + "|") || voce.StartsWith("AstaU_Carichi_opt_verifica_carichi_")) PG1_change_trave_ref(voce, ref t, value);
            else if (PG1_voci_trave_campo.Contains("|" + voce + "|")) PG1_imposta_percorso(t, voce, value);
            else if (voce == "SezXlam.spessore") t.SezXlam.crea_strati_da_spessore(t.SezXlam.strati.Count, clFunctionsGen.func_converti_string_to_db(sv));
            else if (voce == "SezXlam.strati.numero") t.SezXlam.crea_strati_da_spessore(clFunctionsGen.func_converti_string_to_int(sv), -1);
            else if (voce.StartsWith("SezXlam.strato.")) t.SezXlam.strati[clFunctionsGen.func_converti_string_to_int(voce.Split('.')[2]) - 1] = clFunctionsGen.func_converti_string_to_db(sv);
            else clFunctionExtra.PG1_value_changed_trave_legno(ref t, ref t2, ref PG1, voce, "", Glob_mode, ref e, ref VD1, ref VD2);
        }

        /// <summary>The element edited by a page with its own filler (joint, plate block, truss, storey, a beam's fire data).</summary>
        private object PG1_elemento_pagina(string key, int n1)
        {
            clUnione u = UnioneGlob;
            switch (key)
            {
                case "bloccopiastre": return u == null ? null : u.blocchiPiastre.Find(x => x.numero == n1);
                case "dati_generali_unione":
                case "note_unione":
                case "fuoco_unione":
                case "parametriunione": return u;
                case "traveDataFuoco": return u == null ? null : clFunctionsGen.func_Find_trave_legno("", n1, ref u.travi);
                case "piano": return struttura_platformframe == null ? null : struttura_platformframe.Piani.Find(x => x.numero == n1);
                case "capriata":
                case "capriata_tipo": return Capriata_glob;
                case "archivio_holdown": return struttura_platformframe?.Archivio_HoldDown.Find(x => x != null && x.numero == n1);
                case "archivio_tiedown": return struttura_platformframe?.Archivio_tiedown.Find(x => x != null && x.numero == n1);
                case "archivio_connettori_htd": return struttura_platformframe?.Archivio_connettori_htd.Find(x => x != null && x.numero == n1);
                case "archivio_tirafondi": return struttura_platformframe?.Archivio_tirafondi.Find(x => x != null && x.numero == n1);
                case "archivio_connettori_scorrimento": return struttura_platformframe?.Archivio_connettori_scorrimento.Find(x => x != null && x.numero == n1);
            }
            if (key.StartsWith("capriata")) return Capriata_glob;
            return null;
        }

        /// <summary>The object at the dotted path of fields in obj ("loghouse.connettore_bot_top"); null where a field is missing.</summary>
        private static object PG1_oggetto_percorso(object obj, string percorso)
        {
            foreach (string nome in percorso.Split('.'))
            {
                FieldInfo f = obj == null ? null : obj.GetType().GetField(nome, BindingFlags.Public | BindingFlags.Instance);
                obj = f == null ? null : f.GetValue(obj);
            }
            return obj;
        }

        /// <summary>Sets the field named by a dotted path of obj; a last part ending in _n or |n sets item n of an array field.</summary>
        private bool PG1_imposta_percorso(object obj, string percorso, object value)
        {
            clBloccoPiastre bp = obj as clBloccoPiastre; // a block's steel ("acciaio piastre", its fyk/fuk) is its plates', which its checks read
            if (bp != null && percorso.StartsWith("acciaio_piastre")) bp.piastre.ForEach(p => p.acciaio = bp.acciaio_piastre);
            int k = percorso.LastIndexOf('.');
            if (k >= 0) obj = PG1_oggetto_percorso(obj, percorso.Substring(0, k));
            if (obj == null) return false;
            string nome = percorso.Substring(k + 1);
            FieldInfo f = obj.GetType().GetField(nome, BindingFlags.Public | BindingFlags.Instance);
            string sv = value == null ? "" : value.ToString();
            if (f == null)
            {
                int us = nome.LastIndexOfAny(new char[] { '_', '|' });
                int idx;
                if (us < 0 || !int.TryParse(nome.Substring(us + 1), out idx)) return false;
                FieldInfo fa = obj.GetType().GetField(nome.Substring(0, us), BindingFlags.Public | BindingFlags.Instance);
                if (fa == null || !fa.FieldType.IsArray) return false;
                Array arr = (Array)fa.GetValue(obj);
                if (arr == null || idx >= arr.Length) return false;
                Type te = fa.FieldType.GetElementType();
                if (te == typeof(double)) arr.SetValue(clFunctionsGen.func_converti_string_to_db(sv), idx);
                else if (te == typeof(int)) arr.SetValue(clFunctionsGen.func_converti_string_to_int(sv), idx);
                else if (te == typeof(string)) arr.SetValue(sv, idx);
                else return false;
                return true;
            }
            if (f.FieldType == typeof(clMaterialeAcciaio)) return PG1_imposta_valore(f.GetValue(obj), "classe", value); // a steel's picker gives its class
            return PG1_imposta_valore(obj, nome, value);
        }

        /// <summary>The parameter list of the element shown on the page.</summary>
        private List<clParametro> PG1_parametri_correnti(string key, int n1)
        {
            clUnione u = UnioneGlob;
            foreach (object o in PG1_oggetti)
            {
                FieldInfo fp = o.GetType().GetField("Parametri");
                if (fp != null && fp.GetValue(o) is List<clParametro>) return (List<clParametro>)fp.GetValue(o);
            }
            if (u == null) return null;
            switch (key)
            {
                case "trave": { clTrave t = clFunctionsGen.func_Find_trave_legno("", n1, ref u.travi); return t == null ? null : t.Parametri; }
                case "connettore": { clConnettore c = func_find_connettore("", n1, ref u.bulloni); return c == null ? null : c.Parametri; }
                case "bloccopiastre": { clBloccoPiastre b = u.blocchiPiastre.Find(x => x.numero == n1); return b == null ? null : b.Parametri; }
                case "capriata_piastre": return u.blocchiPiastre[0].Parametri; // the truss's plates page: unione0's block
            }
            return u.Parametri;
        }

        /// <summary>After an edit: the joint or wall is checked and drawn again (automatic checking on), the structure redrawn; the wind data computed again.</summary>
        private void PG1_dopo_modifica(string key, int n1)
        {
            if (key == "dati_calcolo_vento" || key == "vento_cp")
            {
                Progetto.ParametriCalcolo.vento_calcola(); // the wind data typed: velocity, exposure, pressure, as the demo's
                compila_PG1(key, 0, 0);
                return;
            }
            if (key == "dati_calcolo_neve")
            {
                Progetto.ParametriCalcolo.neve_calcola(); // the snow data typed: qsk, ce, cf, snow load qs
                compila_PG1(key, 0, 0);
                return;
            }
            if (Glob_mode == "nodi" && UnioneGlob != null)
            {
                if (VerificaAutomatica) disegna_unione(UnioneGlob);
                return;
            }
            if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
            {
                if (PG1_archivio_a_pareti(key, n1)) return;
                if (key == "paretePF" && parete_PF_glob != null)
                {
                    // a wall type's edit reaches the walls of that type (func_copia_dati_parstd)
                    if (parete_PF_glob.tag == "std") clFunctionsGen.pareti_copia_da_parete_std(ref parete_PF_glob, ref struttura_platformframe, "");
                    verifica_geometria_parete_PF(parete_PF_glob, ref VD1, true);
                    disegna_parete_PF_3D(parete_PF_glob, ref VD2);
                    return;
                }
                if (key == "piano" || key == "filifissi" || key == "filofisso" || key == "strutturaPF" || key == "fondazione")
                    disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
            }
        }

        /// <summary>
        /// After the edit of a component archive's element: the wall types and walls whose part has
        /// its number (the hold-down, tie-down plate, connectors and anchors they took from the
        /// archive) take its data again, through its XML as func_copia_dati_parstd copies them, and
        /// keep what is set wall by wall (the hold-down's anchor, disposition, rotation and nailing,
        /// the number of plates, the connectors' number and spacings); their next check reads it.
        /// </summary>
        private bool PG1_archivio_a_pareti(string key, int n1)
        {
            object el = key.StartsWith("archivio_") ? PG1_elemento_pagina(key, n1) : null;
            if (el == null) return false;
            clBloccoPiastre b = el as clBloccoPiastre;
            clPiastra td = el as clPiastra;
            clConnettore c = el as clConnettore;
            clTirafondo t = el as clTirafondo;
            Func<clConnettore, clConnettore> connettore = w =>
            {
                if (c == null || w == c || w.numero != n1) return w;
                clConnettore k = PG1_copia_xml(c);
                k.numero_elementi = w.numero_elementi;
                k.foratura = w.foratura;
                k.dist_a1 = w.dist_a1; k.dist_a2 = w.dist_a2; k.dist_a3 = w.dist_a3; k.dist_a4 = w.dist_a4;
                return k;
            };
            List<clParete_PlatformFrame> pareti = new List<clParete_PlatformFrame>(struttura_platformframe.archivio_pareti);
            pareti.AddRange(struttura_platformframe.Pareti);
            foreach (clParete_PlatformFrame p in pareti)
            {
                clBloccoPiastre hd = p.Blocco_HoldDown;
                if (b != null && hd != b && hd.numero == n1)
                {
                    p.Blocco_HoldDown = PG1_copia_xml(b);
                    p.Blocco_HoldDown.Ancoraggio.tirafondo = hd.Ancoraggio.tirafondo;
                    p.Blocco_HoldDown.angolare_disposizione = hd.angolare_disposizione;
                    p.Blocco_HoldDown.angolare_Rz = hd.angolare_Rz;
                    p.Blocco_HoldDown.angolare_chiodatura_totale = hd.angolare_chiodatura_totale;
                }
                if (td != null && p.piastra_tiedown != td && p.piastra_tiedown.numero == n1)
                {
                    int np = p.piastra_tiedown.num_piastre;
                    p.piastra_tiedown = PG1_copia_xml(td);
                    p.piastra_tiedown.num_piastre = np;
                }
                p.connettore_holdown = connettore(p.connettore_holdown);
                p.connettore_tiedown = connettore(p.connettore_tiedown);
                if (t != null && key == "archivio_tirafondi")
                {
                    if (p.tirafondo != t && p.tirafondo.numero == n1) p.tirafondo = PG1_copia_xml(t);
                    if (hd.Ancoraggio.tirafondo != t && hd.Ancoraggio.tirafondo.numero == n1) hd.Ancoraggio.tirafondo = PG1_copia_xml(t);
                }
                if (t != null && key == "archivio_connettori_scorrimento" && p.tirafondo_scorrimento != t && p.tirafondo_scorrimento.numero == n1)
                    p.tirafondo_scorrimento = PG1_copia_xml(t);
            }
            compila_PG1(key, n1, 0);
            return true;
        }

        /// <summary>A copy of an archive element through its XML (xml_write, xml_read), as a wall takes it.</summary>
        private static T PG1_copia_xml<T>(T el) where T : new()
        {
            T c = new T();
            System.Xml.XmlDocument d = new System.Xml.XmlDocument();
            typeof(T).GetMethod("xml_read").Invoke(c, new object[] { typeof(T).GetMethod("xml_write").Invoke(el, new object[] { d }) });
            return c;
        }

        #endregion
    }
}
