using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Timers;
using Microsoft.Win32;



using System.DirectoryServices;
using System.Security.Principal;
using System.Drawing.Printing;


using System.Numerics;
using System.Runtime.InteropServices.ComTypes;



namespace ixraVel
{
    //#########################################################    
    public partial class frmMain: Form
    {
        //#########################################################    

        public void compila_PG1_matlegno(Int32 num,Int32 num2)
        {


            XtremePropertyGrid.PropertyGridItem category;
            XtremePropertyGrid.PropertyGridItem item;

            clMaterialeLegno Mat = ArchivioMaterialeLegno.Find(m => m.numero == num);

            // A num of 1000 discards any archive match and shows a freshly constructed material
            // instead; any other num must match an archived material, since Mat is dereferenced
            // below.
            if (num == 1000)
            {
                Mat = new clMaterialeLegno();
            }

            butPG1.Visible = false;

            buttonPG1.Visible = false;



            PG1.Verbs.Clear();

            compila_msTV("matlegno", num);



            PG1.Categories.Clear();
            PG1.HelpVisible = true; //nasconde/visualizza la legenda
            // Identifies what the grid shows, e.g. num 7 gives "matlegno-7".
            PG1.Tag = "matlegno" + "-" + num.ToString();



            //maschera materiale legno
            category = PG1.AddCategory("dati materiale");
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "numero", Mat.numero);
            // Each item Tag equals the clMaterialeLegno member shown in that row.
            item.Tag = "numero";
            item.ReadOnly = true;
            item.AddInplaceButton(15);

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "nome", Mat.nome);
            item.Tag = "nome";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "classe", Mat.classe);
            item.Tag = "classe";

            
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "famiglia", Mat.famiglia);
            item.Tag = "famiglia";
            // The extra row appears only when famiglia is exactly "lamellare", compared
            // case-sensitively.
            if (Mat.famiglia == "lamellare")
            {
                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "fam. lamelle", Mat.lamellare_famiglia);
                // Enum values: conifere is 0 and latifoglie is 1.
                item.Constraints.Add("conifere", 0);
                item.Constraints.Add("latifoglie", 1);
                item.Value = Mat.lamellare_famiglia;
                item.Tag = "lamellare_famiglia";
            }



            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "massa vol. k[kg/mc]", Mat.rok);
            item.Tag = "rok";
            item.Description = "massa volumica caratteristica [kg/mc]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "massa vol. m[kg/mc]", Mat.rom);
            item.Tag = "rom";
            item.Description = "massa volumica media [kg/mc]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fm,k [N/mmq]", Mat.fmk);
            item.Tag = "fmk";
            item.Description = "resistenza caratteristica a flessione [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ft0,k [N/mmq]", Mat.ft0k);
            item.Tag = "ft0k";
            item.Description = "resistenza caratteristica a trazione parallela alle fibre [N/mmq]";


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ft90,k [N/mmq]", Mat.ft90k);
            item.Tag = "ft90k";
            item.Description = "resistenza caratteristica a trazione ortogonale alle fibre [N/mmq]";


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fc0,k [N/mmq]", Mat.fc0k);
            item.Tag = "fc0k";
            item.Description = "resistenza caratteristica a compressione parallela alle fibre [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fc90,k [N/mmq]", Mat.fc90k);
            item.Tag = "fc90k";
            item.Description = "resistenza caratteristica a compressione ortogonale alle fibre [N/mmq]";


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fv,k [N/mmq]", Mat.fvk);
            item.Tag = "fvk";
            item.Description = "resistenza caratteristica a taglio [N/mmq]";


            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fr,k [N/mmq]", Mat.frk);
            item.Tag = "frk";
            item.Description = "resistenza caratteristica a rolling-shear [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "E0,mean [N/mmq]", Mat.E0m);
            item.Tag = "E0m";
            item.Description = "Modulo elastico medio parallelo alle fibre [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "E90,mean [N/mmq]", Mat.E90m);
            item.Tag = "E90m";
            item.Description = "Modulo elastico medio ortogonale alle fibre [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "E0,05 [N/mmq]", Mat.E005);
            item.Tag = "E005";
            item.Description = "Modulo elastico caratteristico parallelo alle fibre [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "E90,05 [N/mmq]", Mat.E9005);
            item.Tag = "E9005";
            item.Description = "Modulo elastico caratteristico ortogonale alle fibre [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Gmean [N/mmq]", Mat.Gm);
            item.Tag = "Gm";
            item.Description = "Modulo elastico tangenziale medio [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "G,05 [N/mmq]", Mat.G05);
            item.Tag = "G05";
            item.Description = "Modulo elastico tangenziale caratteristico [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Gr,m [N/mmq]", Mat.Grm);
            item.Tag = "Grm";
            item.Description = "Modulo elastico per rolling-shear medio [N/mmq]";

            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Gr,05 [N/mmq]", Mat.Gr05);
            item.Tag = "Gr05";
            item.Description = "Modulo elastico caratteristico per rolling-shear [N/mmq]";




            // Keeps the material being shown, including the new one built for 1000, which is not
            // added to ArchivioMaterialeLegno here.
            MatLegnoTmp = Mat;

            category.Expanded = true;

        }




        //#########################################################    
        public void compila_PG1_trave_OptVis(Int32 numTrave, Int32 numUnione)
        {

            // The tree selection is refreshed here only when both numbers are given.
            if (numTrave != -1 && numUnione != -1)
            {
                compila_msTV("trave", numTrave);
            }

            PG1.Categories.Clear();

            XtremePropertyGrid.PropertyGridItem category;


            //leggo la trave
            clUnione UnioneFound = func_Find_unione(numUnione, ref unioni);
            // An unknown numUnione (e.g. -1) falls back to the union shown last.
            if (UnioneFound == null)
            {
                UnioneFound = UnioneGlob;
            }

            if (UnioneFound == null)
            {
                // Same as below: the grid stays cleared when neither the requested union nor
                // UnioneGlob exists.
                return;
            }
            // UnioneGlob is re-read by number from unioni, so it refers to the instance held in
            // that list.
            UnioneGlob = func_Find_unione(UnioneFound.numero, ref unioni);

            clTrave TravFound = null;

            if (UnioneFound != null && numTrave != -1)
            {
                TravFound = clFunctionsGen.func_Find_trave_legno("", numTrave, ref UnioneFound.travi);
            }

            // With both arguments -1, the beam shown last is shown again.
            if (numTrave == -1 && numUnione == -1 && asta_legno_glob != null)
            {
                TravFound = asta_legno_glob;
            }

            // PG1 was already cleared above, so returning here with no beam resolved leaves the
            // grid empty.
            if (TravFound == null)
            {
                return;
            }

            asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", -12345, ref UnioneFound.travi);
            // asta_legno_glob ends up as the entry in UnioneFound.travi carrying TravFound's
            // number.
            asta_legno_glob = clFunctionsGen.func_Find_trave_legno("", TravFound.numero, ref UnioneFound.travi);



            butPG1.Visible = false;

            buttonPG1.Visible = false;

            PG1.Verbs.Clear();

            compila_msTV("trave", numTrave);


            PG1.HelpVisible = true; //nasconde/visualizza la legenda            
            category = PG1.AddCategory("dati trave");


            // The caption changes only for a supported beam of tipo 2 that has an xlam section.
            if (TravFound.tag == "trave_appoggi" && TravFound.tipo == 2 && TravFound.SezXlam != null)
            {
                category.Caption = "dati solaio xlam " + TravFound.numero.ToString();
            }

        }




    }
}
//FINE FORM
