/*
 * Holds the input for checking a timber member and runs strength checks on a steel connection
 * plate. clVerificaAstaLegno collects a beam, its load conditions, its optional load combinations
 * and its end restraints (clVincolo); each restraint turns a type code into six degree-of-freedom
 * flags. For a plate, clVerificaPiastraAcciaio is called in order: imposta_piastra sets size,
 * steel and hole pattern and computes resistances, then verifica_PFV runs every load case in
 * sollecitazioni against them and keeps the governing one. key_to_descr turns the result keys into
 * a label, a unit and a description for printing, and clStampa holds print options.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Xml;



namespace ixraVel
{
    /// <summary>
    /// Holds the data for a timber member check: the beam, the load conditions and combinations to
    /// consider, and its restraints.
    /// </summary>
    public class clVerificaAstaLegno
    {
        // dati di base
        public int numero = 0;
        public string descrizione = "";
        public string nome = "";
        public int stampa = 1;

        //dati generali
        public string tag = ""; //per statico pav

        /// <summary>
        /// The member being checked; created empty so callers can fill it without a null check.
        /// </summary>
        public clTrave asta = new clTrave();
        /// <summary>
        /// Empty by default; an empty list means no condition has been added yet.
        /// </summary>
        public List<clCondizioneCarico> Condizioni_Carico = new List<clCondizioneCarico>(); //condizioni di carico considerate
        public List<clCombinazioneCarico> Combinazioni_Carico = new List<clCombinazioneCarico>(); //combinazioni di carico considerati (opzionali)
        /// <summary>
        /// Kept private, so outside code can't reach it.
        /// </summary>
        List<clVincolo> Vincoli = new List<clVincolo>(); //legami esterni dell'asta

        public clVerificaAstaLegno()
        {
        }
    }
    /// <summary>
    /// An external restraint at a distance along a beam; the six doubles flag each translation and
    /// rotation, -1 meaning blocked and 0 meaning free, as imposta_vincolo sets them.
    /// </summary>
    public class clVincolo
    {
        public int numero = 0;
        /// <summary>
        /// Distance of the restraint along the beam axis, as passed to the constructor.
        /// </summary>
        public double progerssiva_x = 0;
        public int ntipo = 0;
        public string tipo = "E";
        /// <summary>
        /// Readable names, matched by index to the short codes in tipoCod below (for example index
        /// 2 is "carrello" with code "CR").
        /// </summary>
        public string[] tipi = { "esplicito", "incastro", "carrello", "cerniera flessionale", "cerniera completa", "libero" };
        public string[] tipoCod = { "E", "I", "CR", "CF", "C", "L" };

        public double Tx = 0;
        public double Ty = 0;
        public double Tz = 0;
        public double Rx = 0;
        public double Ry = 0;
        public double Rz = 0;

        public double[] Ps = new double[3]; //posizione del vincolo (nel riferimento del piano della trave)
        public int riferimento = 0; //0=globale! 1=locale trave(riferimento piano trave)

        /// <summary>
        /// Sets the number and position, resolves the type code to its index in tipoCod, then sets
        /// the restraint flags for that type.
        /// </summary>
        public clVincolo(int num, double prog, string tipoV)
        {
            this.numero = num;
            // Index 2 is the position of "CR" in tipoCod, matching the default tipo on the next
            // line.
            this.ntipo = 2;
            this.tipo = "CR";
            // An empty tipoV keeps the "CR" default; any other string is stored as given, even one
            // not in tipoCod.
            if (tipoV != "") { this.tipo = tipoV; }
            this.progerssiva_x = prog;
            // Finds the index of the code; if the code is absent, ntipo stays at 2 while tipo
            // keeps the unknown code.
            for (int a = 0; a < this.tipoCod.Length; a++)
            {
                if (this.tipoCod[a] == this.tipo)
                {
                    this.ntipo = a;
                }
            }
            // Passes the raw argument; imposta_vincolo swaps an empty one for the stored tipo, so
            // "" gives a "CR" restraint.
            this.imposta_vincolo(tipoV);
        }
        /// <summary>
        /// Sets the six flags for the codes "I", "L" and "CR"; for any other code the flags are
        /// left as they were.
        /// </summary>
        public void imposta_vincolo(string tipoV)
        {
            // With no argument the current tipo is applied again, so calling this after editing
            // tipo refreshes the flags.
            if (tipoV == "") { tipoV = this.tipo; }

            if (tipoV == "I")
            {
                this.tipo = "I";
                this.Tx = -1;
                this.Ty = -1;
                this.Tz = -1;
                this.Rx = -1;
                this.Ry = -1;
                this.Rz = -1;
            }
            if (tipoV == "L")
            {
                this.tipo = "L";
                this.Tx = 0;
                this.Ty = 0;
                this.Tz = 0;
                this.Rx = 0;
                this.Ry = 0;
                this.Rz = 0;
            }
            // Roller: only the Ty translation and the Rz rotation are blocked (-1); everything
            // else is free (0).
            if (tipoV == "CR")
            {
                this.tipo = "CR";
                this.Tx = 0;
                this.Ty = -1;
                this.Tz = 0;
                this.Rx = 0;
                this.Ry = 0;
                this.Rz = -1;
            }
        }
    }
    /// <summary>
    /// Checks a steel connection plate against a list of internal forces, one per load combination,
    /// and records the lowest safety factor found and its values.
    /// </summary>
    public class clVerificaPiastraAcciaio
    {

        public int numero = 0;
        public string descrizione = "";
        public string nome = "";
        public int stampa = 1;
        public string tag = "";
        public string codice = "";
        public int ilato_attacco = 0;


        /// <summary>
        /// Plate geometry, steel, holes and welds; imposta_piastra fills its dimensions and
        /// resistances.
        /// </summary>
        public clPiastra piastra = new clPiastra();      //piastra di appoggio/attacco
        /// <summary>
        /// 999 is the "no check done" value: it stays 999 when there are no loads, and otherwise
        /// holds the lowest safety factor over all combinations.
        /// </summary>
        public double csic_min = 999;
        /// <summary>
        /// Number of the combination that gave csic_min; -1 until verifica_PFV has checked at least
        /// one.
        /// </summary>
        public int ncomb_min = -1;
        /// <summary>
        /// Result record; verifica_PFV replaces it on every run.
        /// </summary>
        private clVerificaAcciaio dati_verifica_acciaio = new clVerificaAcciaio();

        /// <summary>
        /// Forces per combination: Fx is read as axial N, Fy as shear V, Mx as in-plane moment; My
        /// and Fz also enter the ideal-stress check.
        /// </summary>
        public List<clCarico> sollecitazioni = new List<clCarico>();
        /// <summary>
        /// Copy of the governing combination's results, keyed by the names key_to_descr knows.
        /// </summary>
        public Dictionary<string, double> Values = new Dictionary<string, double>();






        /// <summary>
        /// Builds the code that names the result file: "U" plus the connection's string form and
        /// "_" when a connection is given, then the plate number, then "_" and extra if extra is
        /// not empty.
        /// </summary>
        public void codice_imposta(ref clUnione unione, int piastra_numero, string extra)
        {
            // With no connection the code starts from whatever codice already holds.
            if (unione != null)
            {
                this.codice = "U" + unione + "_";
            }
            this.codice += piastra_numero.ToString();

            if (extra != "")
            {
                this.codice += "_" + extra;
            }
        }
        /// <summary>
        /// File name without a folder, e.g. code "3_a" gives "verp_3_a".
        /// </summary>
        public string filename()
        {
            return "verp_" + this.codice;
        }
        /// <summary>
        /// Full path of the result file in a "temp" folder under the program's startup folder; the
        /// folder is created if missing.
        /// </summary>
        public string fullfilename()
        {
            string path_wrk = System.IO.Path.Combine(Application.StartupPath, "temp");
            try
            {
                // A failure to create the folder is ignored, so the path is still returned even if
                // the folder does not exist.
                if (!System.IO.Directory.Exists(path_wrk))
                {
                    System.IO.Directory.CreateDirectory(path_wrk);
                }
            }
            catch (Exception) { };
            return System.IO.Path.Combine(path_wrk, filename());
        }


        /// <summary>
        /// Copies only the steel properties and the thickness s from another plate; size, holes and
        /// resistances are not touched. Returns 0 for a null source, else 1.
        /// </summary>
        public int piastra_copia_da_piastra(ref clPiastra piastra_orig, int foratura_num)
        {
            if (piastra_orig == null) { return 0; }
            // Recreates the plate if it was cleared, so the copy has a target.
            if (this.piastra == null) { this.piastra = new clPiastra(); }

            this.piastra.acciaio.classe = piastra_orig.acciaio.classe;
            this.piastra.acciaio.classe_esplicita = piastra_orig.acciaio.classe_esplicita;
            this.piastra.acciaio.descrizione = piastra_orig.acciaio.descrizione;
            this.piastra.acciaio.fuk = piastra_orig.acciaio.fuk;
            this.piastra.acciaio.fuk_esplicita = piastra_orig.acciaio.fuk_esplicita;
            this.piastra.acciaio.fy = piastra_orig.acciaio.fy;
            this.piastra.acciaio.fyk_esplicita = piastra_orig.acciaio.fyk_esplicita;
            this.piastra.acciaio.tipo = piastra_orig.acciaio.tipo;

            this.piastra.s = piastra_orig.s;
            return 1;
        }
        /// <summary>
        /// Sets plate size, steel and hole pattern, then computes the plate's resistances. Values
        /// of zero or less leave the old size unchanged. Returns 0 only when there is no plate.
        /// </summary>
        public int imposta_piastra(double bp, double hp, double sp, clMaterialeAcciaio acciaio, clForatura foratura, int orientamento_file, double[] Pin_foratura, double conn_fub)
        {
            if (this.piastra == null) { return 0; }
            // Sizes are rounded to whole units before use.
            if (hp > 0) { this.piastra.h = Math.Round(hp, 0); }
            if (bp > 0) { this.piastra.b = Math.Round(bp); }
            if (sp > 0) { this.piastra.s = Math.Round(sp); }

            //acciaio
            if (acciaio != null)
            {
                XmlDocument xml = new XmlDocument();
                // Copies the steel by writing it to XML and reading it back into this plate's own
                // material object, so the plate does not share the caller's instance.
                this.piastra.acciaio.xml_read(acciaio.xml_write(ref xml));
            }

            //forature
            int nFiLong = 0;
            // Without holes these stay 0 and the spacings stay 999, and the resistances below are
            // computed for an undrilled plate.
            int nFiTrasv = 0;
            double diamF = 0;
            double passoF_long = 999;
            double passoF_trasv = 999;

            //distanza dal bordo del foro piu' esterno
            this.piastra.dist_a3_e1 = this.piastra.h;
            // Like dist_a3_e1 on the line above, starts at the full plate size; the hole loop
            // below can only lower these distances.
            this.piastra.dist_a4_e2 = this.piastra.b;

            if (foratura != null)
            {
                // Only the first entry of Forature is used; one is added if the list is empty.
                if (this.piastra.Forature.Count == 0)
                {
                    this.piastra.Forature.Add(new clForatura());
                }
                clForatura foratura_new = this.piastra.Forature[0];
                XmlDocument xml = new XmlDocument();
                // Takes the caller's pattern through an XML round trip and then rebuilds the hole
                // list from scratch.
                foratura_new.xml_read(foratura.xml_write(ref xml));

                foratura_new.Fori.Clear();
                // Orientation 0 gives dX = π/2 and dY = 0; orientation 1 gives dX = 0 and dY =
                // -π/2, turning the hole grid a quarter turn.
                double dX = (Math.PI / 2) * (1 - orientamento_file);
                double dY = dX - Math.PI / 2;
                // Fills foratura_new.Fori with the hole positions, starting from Pin_foratura with
                // the angles above.
                clFunctionsGen.foratura_calcola_fori(foratura_new, -1, Pin_foratura, dX, dY);

                nFiLong = foratura_new.numero_file_long;
                nFiTrasv = foratura_new.numero_file_trasv;
                // With rows turned a quarter turn, the counts along and across the plate swap
                // places.
                if (orientamento_file == 1)
                {
                    nFiTrasv = foratura_new.numero_file_long;
                    nFiLong = foratura_new.numero_file_trasv;
                }
                diamF = foratura_new.d;
                // Spacings are read from the caller's pattern, not from the copy.
                passoF_long = foratura.passo_long;
                passoF_trasv = foratura.passo_trasv;

                if (foratura_new.Fori.Count > 0)
                {
                    // Half the width of the hole group across the plate: e.g. 3 rows at 60 spacing
                    // give 0.5 * 2 * 60 = 60.
                    this.piastra.dist_a4_e2 = 0.5 * (nFiLong - 1) * passoF_trasv;
                    foratura_new.ingombro_max_a1();
                    // The transverse extent is only computed when the rows are turned.
                    if (orientamento_file != 0) foratura_new.ingombro_max_trasv();   //per calcolo distanza minima trasv
                    foreach (clForo fori_new_j in foratura_new.Fori)
                    {
                        // Distance from the top edge to the nearest hole: e.g. h = 200 with holes
                        // at 40 and 160 gives min(160, 40) = 40.
                        this.piastra.dist_a3_e1 = Math.Min(this.piastra.dist_a3_e1, this.piastra.h - fori_new_j.Pin[1]);
                    }
                }
            }

            //resistenze
            this.piastra.calcola_Resistenza_Piastra(nFiLong, nFiTrasv, 0, diamF, conn_fub, 0, 0);
            // Block tearing uses the edge distances worked out above, so it must come after the
            // hole loop.
            this.piastra.calcola_Resistenza_block_tearing(nFiLong, nFiTrasv, passoF_long, passoF_trasv, diamF, this.piastra.dist_a4_e2, this.piastra.dist_a3_e1, 0, 0);
            return 1;
        }
        /// <summary>
        /// Returns a list of weld error rows; the list is empty both when there are no welds and
        /// otherwise.
        /// </summary>
        public List<string[]> verifica_saldatura()
        {
            List<string[]> sal_err = new List<string[]>();
            if (this.piastra.Saldature.Count == 0)
            { return sal_err; }
            return sal_err;
        }
        public int verifica_presso_flessione()
        {
            return 1;
        }
        /// <summary>
        /// Runs every load combination through five plate checks (bending with axial load, ideal
        /// stress, net axial, shear on net and gross section, block tearing). Safety factor =
        /// resistance / |action|, with 999 when the action is zero. Keeps the combination with the
        /// lowest factor and writes the failing checks into xReport. Always returns 1, even after
        /// an error.
        /// </summary>
        public int verifica_PFV(int opt_pf, int opt_tag, double eccV_mm, XmlNode xReport, XmlNode xReportControlli)
        {
            // Results from any earlier run are cleared before the empty-input exit, so with no
            // loads csic_min reads 999.
            this.csic_min = 999;
            this.dati_verifica_acciaio = new clVerificaAcciaio();
            this.dati_verifica_acciaio.csic_min = 999;
            if (sollecitazioni == null) { return 1; }
            if (sollecitazioni.Count == 0) { return 1; }

            List<string> msg_e = new List<string>();
            List<string> msg_w = new List<string>();

            double csic_i, csic_j;
            string msg = "";

            //definizione eccezzentricità dell'azione esterna rispetto al punto di applicazione
            double eccVmm = eccV_mm;
            // -1 means "not given": the shear lever is taken from the first hole pattern's PGv[0],
            // or half the plate width if there are no holes.
            if (eccVmm == -1 && this.piastra.Forature.Count > 0) eccVmm = this.piastra.Forature[0].PGv[0];
            if (eccVmm == -1 && this.piastra.Forature.Count == 0) eccVmm = this.piastra.b / 2;
            eccV_mm = eccVmm;
            // Lever in metres, so eccV * V gives kNm when V is in kN.
            double eccV = eccVmm / 1000;

            this.dati_verifica_acciaio.descrizione = "Verifica piastra " + this.descrizione;
            this.dati_verifica_acciaio.numero = this.numero;
            this.dati_verifica_acciaio.stampa = 1;
            this.dati_verifica_acciaio.Values.Clear();
            // -1 marks "no governing combination yet", so the first combination is always stored
            // in the loop below.
            this.dati_verifica_acciaio.csic_min = -1;

            //cancellazione file di verifiche
            try
            {
                // The old result file is removed before the new check, so a failed run leaves no
                // stale file behind.
                if (System.IO.File.Exists(this.fullfilename())) { System.IO.File.Delete(this.fullfilename()); }
                this.piastra.acciaio.calcola_fu_fy();
                // Design yield strength: characteristic fy divided by the steel's gammaJ factor.
                double fyd = this.piastra.acciaio.fy / this.piastra.acciaio.gammaJ;
                // Resistances are divided by 1000 to match the kN used in the messages and
                // results; they do not depend on the combination, so they are read once.
                double nRd = this.piastra.Nrd_netta(0) / 1000;
                double Vrd_net = this.piastra.Vrx / 1000;
                double Vrd = this.piastra.Vrx_L / 1000;
                // Block-tearing resistance is rounded to 2 decimals before it is compared.
                double Rd_bt = Math.Round(this.piastra.Rd_bt_x / 1000, 2);

                clVerificaAcciaio dati_verifica_acciaio_j = new clVerificaAcciaio();
                // Each combination gets its own result record; only the governing one is copied
                // into the plate's results.
                foreach (clCarico comb_k in this.sollecitazioni)
                {
                    csic_j = 999;
                    dati_verifica_acciaio_j = new clVerificaAcciaio();
                    double N = comb_k.Fx;
                    double V = comb_k.Fy;
                    double M = comb_k.Mx;
                    // Extra moment from the shear acting at the lever, with the sign of M: e.g.
                    // eccV = 0.05 m, V = 20 and M = -3 give Mecc = -1.0 and a total of -4.0.
                    double Mecc = Math.Abs(eccV * V);
                    if (M < 0) Mecc = -Mecc;
                    double Mtot = 0;


                    // Each key is added once per fresh record; Add would throw on a repeated key.
                    dati_verifica_acciaio_j.Values.Add("numcomb", comb_k.numero);
                    dati_verifica_acciaio_j.Values.Add("Nsd", Math.Round(N, 2));
                    dati_verifica_acciaio_j.Values.Add("Vysd", Math.Round(V, 2));
                    dati_verifica_acciaio_j.Values.Add("eccV", Math.Round(eccVmm));
                    dati_verifica_acciaio_j.Values.Add("Mxsd", Math.Round(M, 2));
                    dati_verifica_acciaio_j.Values.Add("Mecc", Math.Round(Mecc, 2));

                    //verifica presso-flessione sezione nominale[0], netta[1], di connessione1[2]
                    double[] sigmax = clFunctionsGen.calcola_pressoflessione(this.piastra.s, this.piastra.h, this.piastra.h, fyd, -N, M + Mecc);
                    // Index 2 of the result is used as the stress for this check; the axial force
                    // is passed with its sign flipped.
                    double sigmax_0 = Math.Round(sigmax[2], 2);
                    // A zero stress gives an infinite ratio here; the next line replaces it with
                    // 999.
                    csic_i = fyd / Math.Abs(sigmax_0);
                    if (sigmax_0 == 0) csic_i = 999;
                    // A factor below 1 means the check fails and a message is logged for this
                    // combination.
                    if (csic_i < 1)
                    {
                        msg = "comb.car "+ comb_k.numero.ToString()+": verifica a presso-flessione della piastra di attacco non soddisfatta (sezione lorda di attacco):\n";
                        msg += " sigma = " + Math.Round(sigmax_0, 2).ToString() + " > fyd = " + Math.Round(fyd, 2).ToString() + " N/mm2 (c.sic=" + Math.Round(csic_i, 2).ToString() + ")";
                        msg_e.Add(msg);
                    }
                    // csic_j keeps the lowest factor of all checks on this combination.
                    csic_j = Math.Min(csic_j, csic_i);
                    dati_verifica_acciaio_j.Values.Add("sigpf", Math.Round(sigmax_0, 2));
                    dati_verifica_acciaio_j.Values.Add("csic_pf", Math.Round(csic_i, 2));


                    //verifica tensione ideale sezione lorda
                    Mtot = this.piastra.sigma_id_tot(this.piastra.s, this.piastra.h, N, M, comb_k.My, comb_k.Fz, V, 0 );
                    // The ideal stress from sigma_id_tot, computed with all force components, is
                    // compared with fyd in the same way.
                    csic_i = fyd / Math.Abs(Mtot);
                    if (Mtot == 0) csic_i = 999;
                    if (csic_i < 1)
                    {
                        msg = "comb.car "+ comb_k.numero.ToString()+": sigma,id = "+ Math.Round(Mtot, 2).ToString();
                        msg += " > fyd = " + Math.Round(fyd, 2).ToString() + " N/mm2 (c.sic=" + Math.Round(csic_i, 2).ToString() + ")";
                        msg_e.Add(msg);
                    }
                    csic_j = Math.Min(csic_j, csic_i);
                    dati_verifica_acciaio_j.Values.Add("sigid", Math.Round(Mtot, 2));
                    dati_verifica_acciaio_j.Values.Add("fyd", Math.Round(fyd, 2));
                    dati_verifica_acciaio_j.Values.Add("csic_sigid", Math.Round(csic_i, 2));


                    //verifica a trazione/compressione sezione netta forata
                    csic_i = nRd / Math.Abs(N);
                    // With N = 0 there is no axial demand, so the factor is set to 999 and the
                    // check passes.
                    if (N == 0) csic_i = 999;
                    if (csic_i < 1)
                    {
                        msg = "comb.car " + comb_k.numero.ToString() + ": verifica a ";
                        if (N > 0) msg += "trazione";
                        if (N <= 0) msg += "compressione";
                        msg += " sezione netta (forata) non soddisfatta: \n";
                        msg += " Nsd = " + Math.Round(N, 2).ToString() + " > Nrd,net = " + Math.Round(nRd, 2).ToString() + " kN (c.sic=" + Math.Round(csic_i, 2).ToString() + ")";
                        msg_e.Add(msg);
                    }
                    csic_j = Math.Min(csic_j, csic_i);
                    dati_verifica_acciaio_j.Values.Add("Nrdnet", Math.Round(nRd, 2));
                    dati_verifica_acciaio_j.Values.Add("csic_Nnet", Math.Round(csic_i, 2));


                    //verifica a taglio
                    csic_i = Vrd_net / Math.Abs(V);
                    // Net-section shear first (Vrx), then gross-section shear (Vrx_L); both
                    // factors feed csic_j.
                    if (V == 0) csic_i = 999;
                    if (csic_i < 1)
                    {
                        msg = "comb.car " + comb_k.numero.ToString() + ": verifica a taglio sezione lorda ";
                        msg +=  " non soddisfatta: \n";
                        msg += " Vy,sd = " + Math.Round(V, 2).ToString() + " > Vrd,net = " + Math.Round(Vrd_net, 2).ToString() + " kN (c.sic=" + Math.Round(csic_i, 2).ToString() + ")";
                        msg_e.Add(msg);
                    }
                    csic_j = Math.Min(csic_j, csic_i);
                    double csic_2 = Vrd / Math.Abs(V);
                    if (V == 0) csic_2 = 999;
                    if (csic_2 < 1)
                    {
                        msg = "comb.car " + comb_k.numero.ToString() + ": verifica a taglio sezione lorda ";
                        msg += " non soddisfatta: \n";
                        msg += " Vy,sd = " + Math.Round(V, 2).ToString() + " > Vrd,net = " + Math.Round(Vrd, 2).ToString() + " kN (c.sic=" + Math.Round(csic_2, 2).ToString() + ")";
                        msg_e.Add(msg);
                    }
                    csic_j = Math.Min(csic_j, csic_2);
                    dati_verifica_acciaio_j.Values.Add("Vrd_lorda", Math.Round(Vrd, 2));
                    dati_verifica_acciaio_j.Values.Add("Vrd_netta", Math.Round(Vrd_net, 2));
                    // The stored shear factor is the lower of the two, matching
                    // MIN(Vrd,net;Vrd)/Vsd in key_to_descr.
                    dati_verifica_acciaio_j.Values.Add("csic_V", Math.Round(Math.Min(csic_i, csic_2), 2));

                    //block-tearing attacco
                    csic_i = Rd_bt / Math.Abs(V);
                    // Block tearing is checked against the shear V only.
                    if (V == 0) csic_i = 999;
                    if (csic_i < 1)
                    {
                        msg = "comb.car " + comb_k.numero.ToString() + ": non verifica a taglio per block-tearing la sezione netta forata :\n ";
                        msg += " Vy,sd = " + Math.Round(V, 2).ToString() + " > Vrd,bt = " + Math.Round(Rd_bt, 2).ToString() + " kN (c.sic=" + Math.Round(csic_i, 2).ToString() + ")";
                        msg_e.Add(msg);
                    }
                    csic_j = Math.Min(csic_j, csic_i);
                    dati_verifica_acciaio_j.Values.Add("Vrd_bt_attacco", Math.Round(Rd_bt, 2));
                    dati_verifica_acciaio_j.Values.Add("csic_bt", Math.Round(csic_i, 2));




                    //valori globali
                    if (csic_j < this.csic_min || this.dati_verifica_acciaio.csic_min == -1)
                    {
                        // Stores the governing combination: the first one always (because of the
                        // -1 marker), then any with a strictly lower factor; ties keep the earlier
                        // one.
                        this.csic_min = csic_j;
                        // A new dictionary is built from the record's values, so later records
                        // cannot change it.
                        this.dati_verifica_acciaio.Values = new Dictionary<string, double>(dati_verifica_acciaio_j.Values);
                        this.dati_verifica_acciaio.csic_min = this.csic_min;

                        this.Values = new Dictionary<string, double>(dati_verifica_acciaio_j.Values);
                        this.ncomb_min = comb_k.numero;
                    }
                }

                //grafica
                if (xReport != null)
                {
                    // Failure messages are written only when a report node is given; otherwise
                    // they are discarded.
                    foreach (string er in msg_e)
                    {
                        clFunctionsGen.xml_add_msg_marked(xReport, er, "verifica_piastra", this.descrizione, "veriiche");
                    }
                    foreach (string wa in msg_w)
                    {
                        clFunctionsGen.xml_add_msg_marked(xReport, wa, "verifica_piastra", this.descrizione, "veriiche",false);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any error while checking stops the loop and is shown in a message box; results
                // stored before the error are kept.
                MessageBox.Show("Impossibile eseguire la verifica della piastra (" + this.descrizione + "):\n" + exc.Message, "Errore verifiche piastra", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };

            return 1;
        }
        /// <summary>
        /// Returns {label, unit, description} for a result key. An unknown key keeps its trimmed
        /// text as label, with empty unit and description.
        /// </summary>
        public string[] key_to_descr(string key)
        {
            string[] descr = new string[3];
            descr[0] = key;
            // A null key returns an array whose three entries are all null.
            if (key == null) { return descr; }
            // Surrounding spaces are removed so " Nsd " finds the same entry as "Nsd".
            key = key.Trim();
            string um = "";
            string descr1 = key;
            string descr2 = "";
            switch (key)
            {
                case "numcomb":
                    descr1 = "comb. num";
                    descr2 = "numero combinazione di carico critica (inviluppo)";
                    break;
                // Same label and description as "numcomb", so both keys print alike.
                case "numcombcrit":
                    descr1 = "comb. num";
                    descr2 = "numero combinazione di carico critica (inviluppo)";
                    break;
                case "Nrdnet":
                    descr1 = "Nrd,net";
                    um = "kN";
                    descr2 = "resistenza di progetto a trazione/compressione sezione netta";
                    break;
                case "Nsd":
                    descr1 = "Nsd";
                    um = "kN";
                    descr2 = "sollecitazione di trazione(>0) o compressione (<0)";
                    break;
                case "csic_Nnet":
                    descr1 = "c.sic,Nnet";
                    um = "";
                    descr2 = "coeff. sicurezza a trazione/compressione sezione netta (= Nrd,net / Nsd)";
                    break;
                case "Vysd":
                    descr1 = "Vy,sd";
                    um = "kN";
                    descr2 = "sollecitazione di taglio // base o sezione di attacco";
                    break;
                case "Vrd_bt_attacco":
                    descr1 = "Vy,Rd,bt";
                    um = "kN";
                    descr2 = "resistenza di progetto a taglio per block-tearing ";
                    break;
                case "Vrd_lorda":
                    descr1 = "Vy,Rd";
                    um = "kN";
                    descr2 = "resistenza di progetto a taglio sezione lorda";
                    break;
                case "Vrd_netta":
                    descr1 = "Vy,Rd,net";
                    um = "kN";
                    descr2 = "resistenza di progetto a taglio sezione netta";
                    break;
                case "eccV":
                    descr1 = "eccV";
                    um = "mm";
                    descr2 = "distanza tra centro di taglio e sezione di attacco della piastra";
                    break;
                case "Mxsd":
                    descr1 = "Mx,sd";
                    um = "kNm";
                    descr2 = "momento di progetto direttamente agente nel piano della piastra";
                    break;
                case "Mecc":
                    descr1 = "Mecc";
                    um = "kNm";
                    descr2 = "momento aggiuntivo di progetto dovuto al'eccentricità del taglio = eccV * Vy,sd";
                    break;
                case "sigpf":
                    descr1 = "sig,pf";
                    um = "N/mm2";
                    descr2 = "massima tensione nella sezione di attacco della piastra per presso-flessione (Nsd,Mx,sd+Mecc)";
                    break;
                case "csic_pf":
                    descr1 = "c.sic,pf";
                    um = "";
                    descr2 = "coeff. sicurezza a presso-flessione della sezione di verifica (= fyd / sig,pf)";
                    break;
                case "csic_V":
                    descr1 = "c.sic,v";
                    um = "";
                    descr2 = "coeff. sicurezza a taglio della sezione di verifica (= MIN(Vrd,net;Vrd) / Vsd)";
                    break;
                case "csic_bt":
                    descr1 = "c.sic,bt";
                    um = "";
                    descr2 = "coeff. sicurezza a taglio per block-tearing (= Vrd,bt / Vsd)";
                    break;
                case "sigid":
                    descr1 = "sig,id";
                    um = "N/mm2";
                    descr2 = "massima tensione ideale nella sezione di verifica della piastra per presso-flessione + taglio/torsione";
                    break;
                case "fyd":
                    descr1 = "fyd";
                    um = "N/mm2";
                    descr2 = "resistenza di progetto al limite elastico dell'acciaio";
                    break;
                case "csic_sigid":
                    descr1 = "c.sic,id";
                    um = "";
                    descr2 = "coeff. sicurezza tensione ideale massima (= fyd / sig,id)";
                    break;

            }
            descr[0] = descr1;
            descr[1] = um;
            descr[2] = descr2;
            return descr;
        }




    }
    /// <summary>
    /// Print settings for a report: paragraph options, image folder and file names, and image
    /// width.
    /// </summary>
    public class clStampa
    {
        public int numero = 0;
        /// <summary>
        /// Each entry names a paragraph option, "*" standing for any; left empty for the list plus
        /// detail layout.
        /// </summary>
        public List<string> paragrafi = new List<string>(); //opzioni di stampa [string:url_img di stampa] (* = uno qualsisi)   --> lasciare blanck per la elenco + dettaglio
        public string dirImg = "";
        public string ImgProspettiva = "prospettiva.bmp";
        public string ImgSchema = "schema.bmp";
        public string ImgVerifiche = "verifica.bmp";
        public string ImgSpettri = "spettri.bmp";
        /// <summary>
        /// Image width, stated in mm by its original note.
        /// </summary>
        public int Wimg = 580;   //larghezza in mm


        /// <summary>
        /// Builds a "trave" element with an empty "b" attribute from the given document;
        /// CreateElement does not attach it, so the caller must insert the returned node.
        /// </summary>
        public System.Xml.XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlNode xStampa = xDoc.CreateElement("trave");
            ((System.Xml.XmlElement)xStampa).SetAttribute("b", "");

            return xStampa;
        }


    }
}
