// Stand-in for the stdole OLE types: only the picture interface that the code casts to.
namespace stdole
{
    public interface IPictureDisp { }
}
