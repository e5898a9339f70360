using System;
using System.Collections.Generic;
using System.Linq;


namespace ixraVel
{
    /// <summary>
    /// Classe principale per il calcolo presso-flessionale della piastra
    /// </summary>
    public class PiastraPressoFlessione
    {
        // Geometria piastra
        public double b { get; set; }
        public double h { get; set; }
        public double s { get; set; }

        // Sollecitazioni
        public double N { get; set; }
        public double M { get; set; }

        // Ancoraggi
        public List<Ancoraggio> Ancoraggi { get; set; }

        // Moduli elastici
        public double Es { get; set; } // Modulo elastico acciaio

        // Legame costitutivo
        public ILegameCostitutivo LegameMateriale { get; set; }

        // Metodo per importare i dati dalla piastra
        public int imposta_da_piastra(clPiastra piastra, int nforatura,
                                    clTirafondo tirafondo, clConnettore connettore,
                                    clMaterialeAste materiale_appoggio, int tipo_materiale_appoggio)
        {
            // Verifica inputi essenziali
            if (tirafondo == null && connettore == null)
                return 0;
            // Returns 0 without touching any field when both anchor types or the plate are
            // missing; 1 means the import ran.
            if (piastra == null)
                return 0;

            // Copia dimensioni piastra
            b = piastra.b;
            h = piastra.h;
            s = piastra.s;

            // Materiale piastra (acciaio)
            Es = 210000; // MPa

            // Imposta il legame in base al tipo di materiale di appoggio
            if (materiale_appoggio != null)
            {
                // Es stays at the steel value for the anchor stresses; the support material's E
                // defines the linear-elastic law of the support.
                LegameMateriale = new LegameElasticoLineare(materiale_appoggio.E, 0.0035);
            }

            // Se tipo_materiale_appoggio == 0, considera materiale muratura
            if (tipo_materiale_appoggio == 0 && materiale_appoggio != null)
            {
                // Crea legame parabola-rettangolo per muratura
                LegameMateriale = new LegameParabolaRettangolo(materiale_appoggio.fcd, -1, -1, -1);
            }

            // Converti ancoraggi
            double diametro = 0;
            if (tirafondo != null) diametro = tirafondo.d;
            // When both a tie rod and a connector are given, the connector diameter wins because
            // it is assigned last.
            if (connettore != null) diametro = connettore.d;
            // Treats the stored value as a diameter: d = 20 gives π·10² ≈ 314.16.
            double area_ancor = Math.PI * Math.Pow(diametro / 2, 2); // Area = π/4 * d²

            // An out-of-range drilling index still returns 1 with no anchors added, so later
            // results carry no anchor force.
            if (nforatura >= 0 && nforatura < piastra.Forature.Count)
            {
                int nancor = 0;
                foreach (clForo foro in piastra.Forature[nforatura].Fori)
                {
                    nancor++;
                    // Anchors are appended, not replaced, so calling this twice on one instance
                    // doubles the anchor list. Ids run T1, T2, … in hole order.
                    Ancoraggi.Add(new Ancoraggio(foro.Pin[0], foro.Pin[1], area_ancor, "T" + nancor.ToString()));
                }
            }
            return 1;
        }

        // Risultati del calcolo
        public double TensioneMaxCompressione { get; private set; }
        public double PosizioneAsseNeutro { get; private set; }
        public double MaxTrazioneTotaleAncoraggi { get; private set; }
        public double DeformazioneCompressione { get; private set; }
        public double DeformazioneTrazione { get; private set; }
        public bool converged { get; private set; }

        /// <summary>
        /// 0 after the fully compressed branch, 1 after the partially tensioned one.
        /// </summary>
        public int parzializzata { get; private set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public PiastraPressoFlessione()
        {
            Ancoraggi = new List<Ancoraggio>();
            // These defaults hold until imposta_da_piastra overrides them; the elastic law uses
            // 31000 with a 0.0035 limit.
            Es = 210000; // MPa per acciaio
                         // Default: legame elastico lineare
            LegameMateriale = new LegameElasticoLineare(31000, 0.0035); // εult=3.5‰
        }

        /// <summary>
        /// Esegue il calcolo presso-flessionale
        /// </summary>
        public void Calcola()
        {
            // Validazione
            if (b <= 0 || h <= 0)
                throw new ArgumentException("Dimensioni piastra non valide");
            // b and h must be positive because the area, inertia and neutral-axis search divide by
            // or scale with them.
            if (LegameMateriale == null)
                throw new ArgumentException("Legame costitutivo non definito");

            // Fase 1: Determina asse neutro
            PosizioneAsseNeutro = CalcolaAsseNeutro();

            // Fase 2: Verifica se tutta in compressione
            if (PosizioneAsseNeutro >= h)
            {
                // Sezione completamente compressa
                CalcolaSezioneCompressa();
            }
            else
            {
                // Sezione parzializzata
                CalcolaSezioneParzialmenteTesa();
            }
        }

        /// <summary>
        /// Calcola la posizione dell'asse neutro per equilibrio F=0 e M=0
        /// </summary>
        private double CalcolaAsseNeutro()
        {
            // Metodo iterativo Newton-Raphson con derivata numerica
            double x = h / 2.0; // Valore iniziale
            // Newton-Raphson on x. The residual function returns the moment residual once force
            // equilibrium is met.
            double tolleranza = 0.001; // mm
            int maxIterazioni = 100;

            int iter;
            // On exit by break, iter stays below maxIterazioni, which is what marks convergence
            // below.
            for (iter = 0; iter < maxIterazioni; iter++)
            {
                double f = CalcolaResiduoEquilibrio(x);

                // Se convergenza raggiunta
                if (Math.Abs(f) < tolleranza)
                    break;

                // Calcola derivata numerica
                double dx = 0.01;
                double f2 = CalcolaResiduoEquilibrio(x + dx);
                // A forward difference with a 0.01 mm step costs two residual evaluations per
                // iteration.
                double df = (f2 - f) / dx;

                // Metodo Newton-Raphson
                if (Math.Abs(df) > 1e-10)
                {
                    double xNuovo = x - f / df;

                    // Limita a valori ragionevoli
                    xNuovo = Math.Max(0.1, Math.Min(xNuovo, h * 3));
                    x = xNuovo;
                }
                else
                {
                    // Se derivata troppo piccola, incrementa manualmente
                    x += 0.1;
                }
            }

            // Verifica convergenza
            converged = true;
            // Here converged turns false only when all 100 iterations ran out (the compressed or the
            // partly tensioned branch may turn it false later); the last x is still returned and used.
            if (iter >= maxIterazioni)
            {
                converged = false;
            }

            return x;
        }

        /// <summary>
        /// Calcola il residuo delle equazioni di equilibrio
        /// </summary>
        private double CalcolaResiduoEquilibrio(double x)
        {
            // Calcola deformazioni corrispondenti
            double epsilonMax = -0.002; // Iniziale, da raffinare
            // Inner loop scales the peak compressive strain until axial force balances within 1 N
            // at this fixed x.
            double tolleranzaForza = 1.0; // N
            int maxIterDeformazione = 50;

            // Raffiniamo la deformazione con iterazione
            for (int iter = 0; iter < maxIterDeformazione; iter++)
            {
                // Calcola risultante compressioni con deformazione corrente
                double R = LegameMateriale.CalcolaRisultanteCompressione(epsilonMax, x, b);
                double cz = LegameMateriale.CalcolaBraccioRisultante(epsilonMax, x);

                // Calcola forza ancoraggi tesi
                double Fa = 0;
                double Ma = 0; // Momento ancoraggi

                foreach (var ancoraggio in Ancoraggi)
                {
                    double distanza = ancoraggio.x - x;
                    // Only anchors beyond the neutral axis take tension; anchors in the compressed
                    // zone contribute nothing.
                    if (distanza > 0)
                    {
                        // Deformazione lineare per ancoraggi
                        double epsilonAncorraggio = Math.Abs(epsilonMax) * distanza / x;
                        double tensioneAncoraggio = epsilonAncorraggio * Es;
                        double forzaAncoraggio = tensioneAncoraggio * ancoraggio.Area;

                        Fa += forzaAncoraggio;
                        Ma += forzaAncoraggio * distanza;
                    }
                }

                // Equazione di equilibrio F = 0
                double residuoF = R - N - Fa;

                // Momento rispetto al centro (h/2)
                double centro = h / 2.0;
                // Moments about the neutral axis: the compression block (arm cz) and the tensioned
                // anchors turn the same way, and N, acting at the plate centre h/2, has the arm x - h/2.
                double bracci_N_M = M - N * (centro - x); // Momento totale 
                double momCompr = R * cz;
                double residuoM = momCompr + Ma - bracci_N_M; // Momento ancoraggi 

                // Verifica convergenza
                if (Math.Abs(residuoF) < tolleranzaForza)
                {
                    // Return value of the converged case is the moment residual; the fallback
                    // after the loop returns the moment residual as well.
                    return residuoM;
                }


                // Aggiorna deformazione
                if (Math.Abs(R) > 1e-6)
                {
                    // Correggi deformazione per migliorare equilibrio
                    double rapporto = (N + Fa) / R;
                    // Scales strain by the ratio of required to available compression; the
                    // lower bound −εu and a minimal compression strain are enforced here.
                    epsilonMax *= rapporto;

                    // Limita a valori ragionevoli
                    double epsMinimo = -LegameMateriale.DeformazioneUltima;
                    if (epsilonMax < epsMinimo)
                        epsilonMax = epsMinimo;
                    if (epsilonMax > -0.000001) // Deformazione minima di compressione
                        epsilonMax = -0.000001;
                }
            }

            // Se non converge, ritorna residuo stimato
            double Rf = LegameMateriale.CalcolaRisultanteCompressione(epsilonMax, x, b);
            double czf = LegameMateriale.CalcolaBraccioRisultante(epsilonMax, x);
            double Faf = 0;
            double Maf = 0;
            foreach (var ancoraggio in Ancoraggi)
            {
                double distanza = ancoraggio.x - x;
                if (distanza > 0)
                {
                    double epsilonAnco = Math.Abs(epsilonMax) * distanza / x;
                    double forzaAnco = epsilonAnco * Es * ancoraggio.Area;
                    Faf += forzaAnco;
                    Maf += forzaAnco * distanza;
                }
            }

            // Reached only when 50 scalings fail to balance force within 1 N.
            return Rf * czf + Maf - (M - N * (h / 2.0 - x));
        }

        /// <summary>
        /// Calcola sezione completamente compressa
        /// </summary>
        private void CalcolaSezioneCompressa()
        {
            // Tensione nominale
            double Area = b * h;
            // Linear Navier stresses on the full b×h rectangle, used only when x ≥ h.
            double I = b * Math.Pow(h, 3) / 12;

            double sigmaN = N / Area;
            double sigmaM_max = M * (h / 2) / I;
            double sigmaM_min = M * (-h / 2) / I;

            double sigmaTotale_max = sigmaN + sigmaM_max;
            double sigmaTotale_min = sigmaN + sigmaM_min;

            // Takes the larger signed value of the two edges, so the sign convention of N and M
            // decides which edge is reported.
            TensioneMaxCompressione = Math.Max(sigmaTotale_max, sigmaTotale_min);
            // These stresses hold only if both edges are compressed; an edge in tension means the
            // search ended on no equilibrium, and the result is marked as not converged.
            if (Math.Min(sigmaTotale_max, sigmaTotale_min) < 0) converged = false;
            MaxTrazioneTotaleAncoraggi = 0;
            // Overwrites the solved x with a marker above h, meaning the whole plate is
            // compressed.
            PosizioneAsseNeutro = h + 100;
            parzializzata = 0;
        }

        /// <summary>
        /// Calcola sezione parzialmente tesa
        /// </summary>
        private void CalcolaSezioneParzialmenteTesa()
        {
            // Determina deformazioni
            double x = PosizioneAsseNeutro;

            // Deformazione massima compressioni
            double epsilonMax = CalcolaDeformazioneCompressione(x);
            // The constitutive law may return negative stress for compression; the absolute value
            // is reported.
            TensioneMaxCompressione = Math.Abs(LegameMateriale.CalcolaTensione(epsilonMax));
            DeformazioneCompressione = Math.Abs(epsilonMax);

            // Ancoraggio più teso
            double maxTrazione = 0;
            double deformazioneTrazione = 0;

            foreach (var ancoraggio in Ancoraggi)
            {
                double distanza = ancoraggio.x - x;
                if (distanza > 0)
                {
                    // Same linear strain rule as the solver, so the force reported matches the
                    // equilibrium state.
                    double epsilonAnco = Math.Abs(epsilonMax) * distanza / x;
                    double tensioneAnco = epsilonAnco * Es;
                    double forzaAnco = tensioneAnco * ancoraggio.Area;

                    // Keeps only the single most loaded anchor, not the sum, despite the property
                    // name.
                    if (forzaAnco > maxTrazione)
                    {
                        maxTrazione = forzaAnco;
                        deformazioneTrazione = epsilonAnco;
                    }
                }
            }

            MaxTrazioneTotaleAncoraggi = maxTrazione;
            DeformazioneTrazione = deformazioneTrazione;
            parzializzata = 1;
        }

        /// <summary>
        /// Calcola deformazione di compressione per una data posizione asse neutro
        /// </summary>
        private double CalcolaDeformazioneCompressione(double x)
        {
            // Ipotesi iniziale
            double epsilon = -0.002;
            // Taken on |N| and never below the 1 N of the neutral-axis search, so that the force test
            // can pass for a pulled or unloaded plate too.
            double toleranzaForza = Math.Max(Math.Abs(N) * 0.001, 1.0); // 0.1% della forza assiale, min 1 N
            // The moment tolerance never goes below 1000 Nmm, so small moments are checked against
            // that floor.
            double toleranzaMomento = Math.Max(Math.Abs(M) * 0.001, 1000); // 0.1% del momento, min 1000 Nmm

            int maxIter = 100;

            for (int iter = 0; iter < maxIter; iter++)
            {
                double R = LegameMateriale.CalcolaRisultanteCompressione(epsilon, x, b);
                double cz = LegameMateriale.CalcolaBraccioRisultante(epsilon, x);

                double Fa = 0;
                double Ma = 0;

                foreach (var ancoraggio in Ancoraggi)
                {
                    double dist = ancoraggio.x - x;
                    if (dist > 0)
                    {
                        double epsAnco = Math.Abs(epsilon) * dist / x;
                        double stressAnco = epsAnco * Es;
                        double forzaAnco = stressAnco * ancoraggio.Area;
                        Fa += forzaAnco;
                        Ma += forzaAnco * dist;
                    }
                }

                // Equazioni residue
                double residuoF = R - N - Fa;
                double centro = h / 2.0;
                double bracci_N_M = M - N * (centro - x);
                double momCompr = R * cz;
                double residuoM = momCompr + Ma - bracci_N_M;

                // Verifica convergenza
                if (Math.Abs(residuoF) < toleranzaForza && Math.Abs(residuoM) < toleranzaMomento)
                {
                    return epsilon;
                }

                // Aggiorna epsilon
                if (Math.Abs(R + Fa) > 1e-6)
                {
                    // Fattore di correzione
                    double fattore = (N + Fa) / R;

                    // Applica correzione con smorzamento
                    double epsilonCorr = epsilon * fattore;
                    // Mixes 70% of the corrected strain with 30% of the old one to damp
                    // oscillation between iterations.
                    epsilon = 0.7 * epsilonCorr + 0.3 * epsilon; // Smorzamento

                    // Limita a valori fisici
                    double epsilonMin = -LegameMateriale.DeformazioneUltima;
                    if (epsilon < epsilonMin)
                        epsilon = epsilonMin;
                    // Keeps the strain at least 1e-6 in compression so the ratio-based updates
                    // never reach zero or flip sign.
                    if (epsilon > -0.000001) // Deformazione minima di compressione
                        epsilon = -0.000001;
                }
                else
                {
                    // Se resistenza è quasi zero, incrementa manualmente
                    epsilon *= 1.1;
                }
            }

            // Returns the last iterate when the loop runs out, and the result is marked as not converged.
            converged = false;
            return epsilon;
        }

        /// <summary>
        /// Restituisce report dettagliato
        /// </summary>
        public string GetReport()
        {
            // N and M are printed in N and Nmm and also converted to kN and kNm; strains are also
            // printed in per mille.
            return string.Format(
                "=== RISULTATI CALCOLO PRESSO-FLESSIONE ===\n\n" +
                "Geometria piastra:\n" +
                "  b: {0:F2} mm\n" +
                "  h: {1:F2} mm\n" +
                "  s: {2:F2} mm\n\n" +
                "Materiali:\n" +
                "  Legame costitutivo: {3}\n" +
                "  Modulo elastico acciaio: {4:F0} N/mm²\n\n" +
                "Carichi:\n" +
                "  Sforzo normale N: {5:F2} N ({6})\n" +
                "  Momento flettente M: {7:F2} Nmm ({8:F2} kNm)\n\n" +
                "Risultati:\n" +
                "  Posizione asse neutro: {9:F2} mm\n" +
                "  Tensione max compressione: {10:F2} N/mm² ({11:F2} MPa)\n" +
                "  Max trazione ancoraggio: {12:F2} N ({13:F2} kN)\n" +
                "  Deformazione compressione: {14:F6} ({15:F3}‰)\n" +
                "  Deformazione trazione: {16:F6} ({17:F3}‰)\n",
                b, h, s, LegameMateriale?.Nome ?? "Non definito", Es,
                N, (N >= 0) ? "compressione" : "trazione",
                M, M / 1e6,
                PosizioneAsseNeutro,
                TensioneMaxCompressione, TensioneMaxCompressione,
                MaxTrazioneTotaleAncoraggi, MaxTrazioneTotaleAncoraggi / 1000.0,
                DeformazioneCompressione, DeformazioneCompressione * 1000,
                DeformazioneTrazione, DeformazioneTrazione * 1000);
        }
    }



    public class Ancoraggio
    {
        /// <summary>
        /// Measured on the same axis as the neutral-axis depth x, from the compressed edge.
        /// </summary>
        public double x { get; set; }      // Coordinata x (distanza da bordo appoggio)
        public double y { get; set; }      // Coordinata y (non utilizzata per calcolo 1D)
        public double Area { get; set; }   // Area della sezione (mm²)
        public string Id { get; set; }     // Identificativo

        public Ancoraggio(double X, double Y, double area, string id)
        {
            x = X;
            y = Y;
            Area = area;
            Id = id;
        }
    }
}
