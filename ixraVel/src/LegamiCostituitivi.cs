/*
 * Defines three stress-strain laws for the support material behind one interface. Each law gives
 * the stress for a strain, the resultant of the compressed block of depth x and width larghezza,
 * and that resultant's lever arm measured from the neutral axis. Strain along the depth is assumed
 * to grow linearly from zero at the neutral axis to epsilonMax at depth x. The two elastic laws
 * use closed forms. The parabola-rectangle law integrates its stress numerically and splits the
 * block where the strain reaches the end of the parabola.
 */
using System;

namespace ixraVel
{
    /// <summary>
    /// Legame costitutivo elastico lineare perfetto
    /// </summary>
    public class LegameElasticoLineare : ILegameCostitutivo
    {
        public string Nome { get { return "Elastico Lineare"; } }
        public double DeformazioneUltima { get { return _epsilonUltima; } }

        private double _moduloElastico;
        private double _epsilonUltima;

        public double ModuloElastico
        {
            get { return _moduloElastico; }
            set { _moduloElastico = value; }
        }

        public LegameElasticoLineare(double moduloElastico, double epsilonUltima)
        {
            // A non-positive ultimate strain is replaced by 0.0035, so the clamp in
            // CalcolaTensione does not collapse every strain to zero.
            if (epsilonUltima <= 0) epsilonUltima = 0.0035;
            _moduloElastico = moduloElastico;
            _epsilonUltima = epsilonUltima;
        }

        public double CalcolaTensione(double epsilon)
        {
            // Clamps the magnitude and keeps the sign. E.g. E=31000, εu=0.0035, ε=-0.005 gives
            // -108.5.
            if (Math.Abs(epsilon) > _epsilonUltima)
                epsilon = _epsilonUltima * Math.Sign(epsilon);
            return _moduloElastico * epsilon;
        }

        public double CalcolaRisultanteCompressione(double epsilonMax, double x, double larghezza)
        {
            // Math.Abs makes the resultant a magnitude whichever sign the caller uses for
            // compression; the peak stress is the clamped one.
            double sigmaMax = Math.Abs(CalcolaTensione(epsilonMax));
            // Triangular stress block: ½·σmax·b·x, with a lever arm of 2x/3 from the neutral
            // axis.
            return 0.5 * sigmaMax * larghezza * x;
        }

        public double CalcolaBraccioRisultante(double epsilonMax, double x)
        {
            return 2.0 * x / 3.0;
        }
    }

    /// <summary>
    /// Legame costitutivo elasto-plastico
    /// </summary>
    public class LegameElastoPlastico : ILegameCostitutivo
    {
        public string Nome
        {
            get
            {
                return _conIncrudimento ?
                    "Elasto-Plastico con Incrudimento" :
                    "Elasto-Plastico Perfetto";
            }
        }
        public double DeformazioneUltima { get { return _epsilonUltima; } }

        private double _moduloElastico;
        private double _tensioneSnervamento;
        private double _epsilonSnervamento;
        private double _epsilonUltima;
        private double _moduloIncrudimento;
        private bool _conIncrudimento;

        // Proprietà pubbliche
        public double ModuloElastico { get { return _moduloElastico; } }
        public double TensioneSnervamento { get { return _tensioneSnervamento; } }

        public LegameElastoPlastico(double moduloElastico, double tensioneSnervamento,
                                   double epsilonUltima, double moduloIncrudimento)
        {
            // A non-positive ultimate strain becomes 0.0035, and a negative hardening modulus
            // becomes 0, which selects perfect plasticity.
            if (epsilonUltima <= 0) epsilonUltima = 0.0035;
            if (moduloIncrudimento < 0) moduloIncrudimento = 0;

            _moduloElastico = moduloElastico;
            _tensioneSnervamento = tensioneSnervamento;
            // moduloElastico must be nonzero. E.g. fy=235, E=210000 gives εy≈0.001119.
            _epsilonSnervamento = tensioneSnervamento / moduloElastico;
            _epsilonUltima = epsilonUltima;
            _moduloIncrudimento = moduloIncrudimento;
            // This flag alone chooses Nome and the plastic branch in all three calculations.
            _conIncrudimento = moduloIncrudimento > 0;
        }

        public double CalcolaTensione(double epsilon)
        {
            double epsAbs = Math.Abs(epsilon);
            // Math.Sign is 0 for zero strain, so the result is 0 there.
            double segno = Math.Sign(epsilon);

            // Limita deformazione
            if (epsAbs > _epsilonUltima)
                epsAbs = _epsilonUltima;

            double sigma;
            if (epsAbs <= _epsilonSnervamento)
            {
                // Fase elastica
                sigma = _moduloElastico * epsAbs;
            }
            else
            {
                // With hardening, e.g. fy=235, εy=0.001119, Eh=2100, ε=0.002 gives
                // 235+2100·0.000881≈236.85.
                if (_conIncrudimento)
                {
                    // Fase plastica con incrudimento
                    sigma = _tensioneSnervamento + _moduloIncrudimento * (epsAbs - _epsilonSnervamento);
                }
                else
                {
                    // Plasticità perfetta
                    sigma = _tensioneSnervamento;
                }
            }

            return segno * sigma;
        }

        public double CalcolaRisultanteCompressione(double epsilonMax, double x, double larghezza)
        {
            // Unlike CalcolaTensione, the strain here is not clamped to εu, so with hardening
            // sigmaPl keeps growing past the ultimate strain.
            double epsAbs = Math.Abs(epsilonMax);

            if (epsAbs <= _epsilonSnervamento)
            {
                // Comportamento completamente elastico
                double sigmaMax = _moduloElastico * epsAbs;
                return 0.5 * sigmaMax * larghezza * x;
            }

            // Comportamento elasto-plastico
            // Calcola area in fase elastica
            double xSn = x * _epsilonSnervamento / epsAbs;
            // By similar triangles the yield strain is reached at depth xSn from the axis. E.g.
            // x=100, εy=0.001119, ε=0.002 gives xSn≈55.95 and a plastic zone of ≈44.05.
            double Rel = 0.5 * _tensioneSnervamento * larghezza * xSn;

            // Calcola area in fase plastica
            double xPl = x - xSn;

            if (_conIncrudimento)
            {
                // Distribuzione trapezoidale della tensione nella fase plastica
                double sigmaPl = _tensioneSnervamento +
                                _moduloIncrudimento * (epsAbs - _epsilonSnervamento);
                // The plastic zone's stress rises linearly from fy at xSn to sigmaPl at the
                // compressed edge, hence the trapezoid area.
                double Rpl = larghezza * xPl * (_tensioneSnervamento + sigmaPl) / 2.0;

                return Rel + Rpl;
            }
            else
            {
                // Plasticità perfetta
                double Rpl = _tensioneSnervamento * larghezza * xPl;
                // Perfectly plastic: an elastic triangle plus a rectangle at fy.
                return Rel + Rpl;
            }
        }

        public double CalcolaBraccioRisultante(double epsilonMax, double x)
        {
            double epsAbs = Math.Abs(epsilonMax);

            if (epsAbs <= _epsilonSnervamento)
            {
                // Tutta la sezione lavora elasticamente
                return 2.0 * x / 3.0; // Centroide del triangolo (dall'asse neutro)
            }

            // Sotto-sezione elastica
            double xSn = x * _epsilonSnervamento / epsAbs;
            // Width is left out of both partial resultants because it cancels in the weighted mean
            // below.
            double Rel = 0.5 * _tensioneSnervamento * xSn;
            double cel = 2.0 * xSn / 3.0; // Centro del triangolo elastico (dall'asse neutro)

            // Sotto-sezione plastica
            double xPl = x - xSn;

            if (_conIncrudimento)
            {
                double sigmaPl = _tensioneSnervamento +
                                _moduloIncrudimento * (epsAbs - _epsilonSnervamento);
                double Rpl = xPl * (_tensioneSnervamento + sigmaPl) / 2.0;

                // Centro del trapezio
                double cpl;
                {
                    double a = _tensioneSnervamento;
                    double b = sigmaPl;
                    // Centroid of a trapezoid measured from its side of height a. When a equals b
                    // this reduces to xPl/2.
                    cpl = xPl * (a + 2 * b) / (3 * (a + b));
                }

                // Shifted by xSn so that both centroids are measured from the neutral axis.
                double cplTotale = xSn + cpl;
                // The arm is the force-weighted mean of the two centroids. Rel+Rpl is positive
                // here whenever fy is positive.
                double braccioTotale = (Rel * cel + Rpl * cplTotale) / (Rel + Rpl);
                return braccioTotale;
            }
            else
            {
                double Rpl = _tensioneSnervamento * xPl;
                // Centroid of the plastic rectangle, measured from the neutral axis.
                double cpl = xSn + xPl / 2.0;

                double braccioTotale = (Rel * cel + Rpl * cpl) / (Rel + Rpl);
                return braccioTotale;
            }
        }
    }

    /// <summary>
    /// Legame parabola-rettangolo per muratura
    /// </summary>
    public class LegameParabolaRettangolo : ILegameCostitutivo
    {
        public string Nome { get { return "Parabola-Rettangolo"; } }
        public double DeformazioneUltima { get { return _epsilonCu; } }

        private double _fcd;        // Resistenza di calcolo
        private double _epsilonC2;  // Deformazione massima parabola
        private double _epsilonCu;  // Deformazione ultima
        private double _n;          // Esponente parabola (tipicamente 2)

        public double Fcd { get { return _fcd; } }

        public LegameParabolaRettangolo(double fcd, double epsilonC2, double epsilonCu, double n)
        {
            // A non-positive argument selects the default. Passing -1 for all three gives
            // εc2=0.002, εcu=0.0035 and n=2.
            if (epsilonC2 <= 0) epsilonC2 = 0.002;
            if (epsilonCu <= 0) epsilonCu = 0.0035;
            if (n <= 0) n = 2;

            _fcd = fcd;
            _epsilonC2 = epsilonC2;
            _epsilonCu = epsilonCu;
            _n = n;
        }

        public double CalcolaTensione(double epsilon)
        {
            double epsAbs = Math.Abs(epsilon);

            // Parabola σ=fcd·(1-(1-ε/εc2)^n), which reaches fcd at εc2 and joins the rectangle
            // there. E.g. fcd=10, n=2, ε=0.001 gives ratio 0.5 and σ=7.5.
            if (epsAbs <= _epsilonC2)
            {
                // Fase parabolica
                double ratio = 1.0 - Math.Abs(epsilon) / _epsilonC2;
                double sigma = _fcd * (1.0 - Math.Pow(ratio, _n));
                // The sign ignores the sign of epsilon, so a tensile strain also returns a
                // compressive value. The integrators below take Math.Abs of it.
                return -sigma; // Compressione negativa
            }
            else if (epsAbs <= _epsilonCu)
            {
                // Fase rettangolare
                return -_fcd;
            }
            else
            {
                // Oltre ultima
                return -_fcd;
            }
        }

        public double CalcolaRisultanteCompressione(double epsilonMax, double x, double larghezza)
        {
            double epsAbs = Math.Abs(epsilonMax);

            if (epsAbs <= _epsilonC2)
            {
                // Tutta in fase parabolica
                return CalcolaIntegraleNumerico(epsAbs, x, larghezza, 0, x);
            }
            else
            {
                // Sezione parzializzata: parte rettangolare, parte parabolica
                double xPar = x * _epsilonC2 / epsAbs;
                // The parabolic part lies between the axis and xPar, with peak strain εc2. E.g.
                // x=100, ε=0.0035, εc2=0.002 gives xPar≈57.14 and xRet≈42.86.
                double Rpar = CalcolaIntegraleNumerico(_epsilonC2, xPar, larghezza, 0, xPar);
                double xRet = x - xPar;
                // Beyond xPar the stress is constant at fcd, including strains beyond εcu.
                double Rret = _fcd * larghezza * xRet;
                return Rpar + Rret;
            }
        }

        public double CalcolaBraccioRisultante(double epsilonMax, double x)
        {
            double epsAbs = Math.Abs(epsilonMax);

            if (epsAbs <= _epsilonC2)
            {
                // Calcola centro efficace parabolico
                double M = CalcolaMomentoIntegrale(epsAbs, x, 1.0, 0, x);
                // Width 1.0 is used because it cancels in M/A.
                double A = CalcolaIntegraleNumerico(epsAbs, x, 1.0, 0, x);
                return M / A;
            }
            else
            {
                // Sezione parzializzata
                double xPar = x * _epsilonC2 / epsAbs;
                double Apar = CalcolaIntegraleNumerico(_epsilonC2, xPar, 1.0, 0, xPar);
                double Mpar = CalcolaMomentoIntegrale(_epsilonC2, xPar, 1.0, 0, xPar);
                double xRet = x - xPar;
                double Aret = _fcd * xRet;
                // Centroid of the rectangular part, measured from the neutral axis.
                double cRet = xPar + xRet / 2.0;
                double Mret = Aret * cRet;
                return (Mpar + Mret) / (Apar + Aret);
            }
        }

        // Metodi di utilità per integrazione numerica
        private double CalcolaIntegraleNumerico(double epsMax, double x, double larghezza,
                                               double yInizio, double yFine)
        {
            // Midpoint rule with 100 strips. y is the distance from the neutral axis, and the
            // strain grows linearly to epsMax at y=x.
            int n = 100;
            double dy = (yFine - yInizio) / n;
            double somma = 0.0;

            for (int i = 0; i < n; i++)
            {
                double y = yInizio + (i + 0.5) * dy;
                // The strain scales with x rather than yFine. Every call passes yFine equal to x,
                // so the outermost strip reaches epsMax.
                double epsilon = epsMax * y / x;
                // The strain is negated and the result taken as a magnitude, so the integral is
                // positive.
                double sigma = Math.Abs(CalcolaTensione(-epsilon));
                somma += sigma * dy;
            }

            return somma * larghezza;
        }

        private double CalcolaMomentoIntegrale(double epsMax, double x, double larghezza,
                                              double yInizio, double yFine)
        {
            int n = 100;
            double dy = (yFine - yInizio) / n;
            double somma = 0.0;

            for (int i = 0; i < n; i++)
            {
                double y = yInizio + (i + 0.5) * dy;
                double epsilon = epsMax * y / x;
                double sigma = Math.Abs(CalcolaTensione(-epsilon));
                // Weighting by y gives the first moment about the neutral axis, so dividing by
                // CalcolaIntegraleNumerico yields the arm.
                somma += sigma * y * dy;
            }

            return somma * larghezza;
        }
    }
}
