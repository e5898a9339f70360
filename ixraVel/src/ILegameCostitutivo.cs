/*
 * Contract for a material law: a stress from a strain, a compression resultant and its arm, a
 * name, an ultimate strain.
 */
namespace ixraVel
{
    public interface ILegameCostitutivo
    {
        double CalcolaTensione(double epsilon);
        double CalcolaRisultanteCompressione(double epsilonMax, double x, double larghezza);
        double CalcolaBraccioRisultante(double epsilonMax, double x);
        string Nome { get; }
        double DeformazioneUltima { get; }
    }
}
