/*
 * Adds a framed title block above whatever is already drawn, then, depending on the union's print
 * flags, stacks framed note and prescription blocks below it, and finally frames the whole result.
 * Each section is built in a temporary block at the origin, measured, and given frames. It is then
 * inserted at an offset, exploded into plain entities, and the block is erased so the same name
 * can be reused. The array box is read as xmin, ymin, xmax, ymax. It is refreshed after each
 * section, so the next section is placed against the growing extents.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.DirectoryServices;
using System.Management;
using Microsoft.Win32;

namespace ixraVel
{
    public partial class frmMain
	{
        private void disegna_unione_2D_riquadro()
        {
            // Without a current union there is nothing to describe, so nothing is drawn.
            if (UnioneGlob == null) { return; }

            // These are the extents of the existing drawing before anything is added; the header
            // and the frame widths are measured against them.
            double[] box = (double[])VD1.ActiveDocument.GetBoundExtends();
            double[] box_blocco;
            double[] box2;
            // dx is the vertical gap between sections and de is the padding around text inside a
            // frame.
            double dx = 50, de = 20;
            double dx2, dy2;


            int i;
            double[] pos = new double[2];
            VDProLib5.vdBlock block;
            VDProLib5.vdText TestoVD;
            VDProLib5.vdRect RettangoloVD;
            VDProLib5.vdInsert blk_ista;
            double H1_main = Progetto.settings.dxf_text_H1_main;
            double H2_main = Progetto.settings.dxf_text_H2_main;
            double H3_main = Progetto.settings.dxf_text_H3_main;
            double H1_sec = Progetto.settings.dxf_text_H1_sec;
            double H2_sec = Progetto.settings.dxf_text_H2_sec;
            double H3_sec = Progetto.settings.dxf_text_H3_sec;
            double H_testo = H2_main;

            string linea;
            string nome_tmp = "blktempRiq8544";
            block = VD1.ActiveDocument.Blocks.Add(nome_tmp, P0);
            pos = new double[] { 0, 0 };
            linea = "UNIONE LEGNO - SCHEDA TIPO n. : " + UnioneGlob.numero;

            // The title falls back to the union number; for this type it is replaced by a fixed
            // heading, or by the bar name when the bar is tagged as a beam on supports.
            if (UnioneGlob.tipo == "aste_particolari")
            {
                linea = "GEOMETRIA TRAVI CURVE E SAGOMATE";
            }
            if ((UnioneGlob.tipo == "aste_particolari") && (asta_legno_glob != null))
            {
                if (asta_legno_glob.tag == "trave_appoggi")
                {
                    linea = asta_legno_glob.nome.ToUpper();
                }
            }

            TestoVD = block.AddText(linea, pos, Math.Round(1.2 * H1_main));
            TestoVD.LayerName = Layer_testi; box_blocco = (double[])block.GetBoundingBox();
            // The frame is padded by de on every side. For example, text spanning (0,0)–(300,12)
            // gives a rectangle at (-20,-20) that is 340 by 52.
            pos = new double[] { box_blocco[0] - de, box_blocco[1] - de };
            dx2 = box_blocco[2] - box_blocco[0] + 2 * de;
            dy2 = box_blocco[3] - box_blocco[1] + 2 * de;
            RettangoloVD = block.AddRect(pos, dx2, dy2);
            RettangoloVD.LayerName = Layer_linee_costruzione;

            // This uses the text's bottom, not the frame's. With H1_main = 10, the description
            // baseline is 0 - 40 - 10 = -50.
            pos = new double[] { 0, box_blocco[1] - 2 * de - H1_main };
            linea = UnioneGlob.descrizione;
            TestoVD = block.AddText(linea, pos, 1 * H_testo);
            TestoVD.LayerName = Layer_testi; box_blocco = (double[])block.GetBoundingBox();
            pos = new double[] { box_blocco[0] - 0 * de, box_blocco[1] - 0 * de };
            // The description frame is at least as wide as the existing drawing and has no
            // padding.
            dx2 = Math.Max(box_blocco[2] - box_blocco[0], box[2] - box[0]) + 0 * de;
            dy2 = box_blocco[3] - box_blocco[1] + 0 * de;
            RettangoloVD = block.AddRect(pos, dx2, dy2);
            RettangoloVD.LayerName = Layer_linee_costruzione;



            //disegno:
            pos = new double[] { box[0], box[3] - box_blocco[1] + dx };
            // The insertion y is box[3] - box_blocco[1] + dx, so the bottom of the block lands dx
            // above the drawing's top.
            blk_ista = VD1.ActiveDocument.Entities.InsertBlock(pos, block.Name, 1, 1, 0);
            blk_ista.Invalidate();
            blk_ista.Explode(false);
            // Exploding has already copied the entities into the document, so the temporary
            // definition can go and its name can be added again below.
            block.Erase();
            box_blocco = (double[])VD1.ActiveDocument.GetBoundExtends();
            // The right edge now follows the header, and the bottom is moved down by dx before the
            // notes are placed.
            box[2] = box_blocco[2]; box[1] = box[1]- dx;
            
            if ((UnioneGlob.note_stampa == 2) || (UnioneGlob.note_stampa == 3))
            {
                //------note begin
                block = VD1.ActiveDocument.Blocks.Add(nome_tmp, P0);
                pos = new double[] { 0, 0 };
                string[] C = UnioneGlob.note.Split('\n');
                linea = "NOTE : ";
                TestoVD = block.AddText(linea, pos, H_testo);
                TestoVD.LayerName = Layer_testi; box2 = (double[])block.GetBoundingBox();
                // Note lines start de to the right of the label and step down by 1.2 × H_testo
                // each. An empty note still yields one empty line.
                pos = new double[] { box2[2] + de, pos[1] };
                for (i = 0; i < C.Length; i++)
                {
                    linea = C[i];
                    TestoVD = block.AddText(linea, pos, H_testo);
                    TestoVD.LayerName = Layer_testi;
                    pos = new double[] { pos[0], pos[1] - 1.2 * H_testo };
                }
                box_blocco = (double[])block.GetBoundingBox();
                // The frame is padded by 2de, so the notes block is at least that much wider than
                // the current extents.
                dx2 = Math.Max(box_blocco[2] - box_blocco[0], box[2] - box[0]) + 2 * de;
                dy2 = box_blocco[3] - box_blocco[1] + 2 * de;
                pos = new double[] { box_blocco[0] - de, box_blocco[1] - de };
                RettangoloVD = block.AddRect(pos, dx2, dy2);
                RettangoloVD.LayerName = Layer_linee_costruzione;




                //disegno:
                pos = new double[] { box[0], box[1] - dx - box_blocco[3] - de };
                // The frame's top is box_blocco[3] + de, so the notes frame top ends up at box[1]
                // - dx. Counting the earlier shift, that is 2dx below the original drawing bottom.
                blk_ista = VD1.ActiveDocument.Entities.InsertBlock(pos, block.Name, 1, 1, 0);
                blk_ista.Invalidate();
                blk_ista.Explode(false);
                box_blocco = (double[])VD1.ActiveDocument.GetBoundExtends();
                // The bottom is recorded so the prescriptions stack under the notes.
                box[1] = box_blocco[1];
                block.Erase();
                //------note end
            }

            if ((UnioneGlob.prescrizioni_stampa == 2) || (UnioneGlob.prescrizioni_stampa == 3))
            {
                //------prescrizioni begin
                block = VD1.ActiveDocument.Blocks.Add(nome_tmp, P0);
                pos = new double[] { 0, 0 };
                string[] C = UnioneGlob.prescrizioni.Split('\n');
                linea = "PRESCRIZIONI : ";
                TestoVD = block.AddText(linea, pos, H_testo);
                TestoVD.LayerName = Layer_testi; box2 = (double[])block.GetBoundingBox();
                pos = new double[] { box2[2] + de, pos[1] };
                for (i = 0; i < C.Length; i++)
                {
                    linea = C[i];
                    TestoVD = block.AddText(linea, pos, H_testo);
                    TestoVD.LayerName = Layer_testi;
                    pos = new double[] { pos[0], pos[1] - 1.2 * H_testo };
                }

                box_blocco = (double[])block.GetBoundingBox();
                dx2 = Math.Max(box_blocco[2] - box_blocco[0], box[2] - box[0]) + 2 * de;
                dy2 = box_blocco[3] - box_blocco[1] + 2 * de;
                pos = new double[] { box_blocco[0] - de, box_blocco[1] - de };
                RettangoloVD = block.AddRect(pos, dx2, dy2);
                RettangoloVD.LayerName = Layer_linee_costruzione;




                //disegno:
                pos = new double[] { box[0], box[1] - 0 * dx - box_blocco[3] - de };
                // With no dx term here, the prescriptions frame top touches the current bottom
                // directly.
                blk_ista = VD1.ActiveDocument.Entities.InsertBlock(pos, block.Name, 1, 1, 0);
                blk_ista.Invalidate();
                blk_ista.Explode(false);
                box_blocco = (double[])VD1.ActiveDocument.GetBoundExtends();
                box[1] = box_blocco[1];
                block.Erase();
                //------prescrizioni end
            }

            //disegna rettangolo contorno:
            box = (double[])VD1.ActiveDocument.GetBoundExtends();
            // The outer frame spans the final extents horizontally and reaches de below the lowest
            // entity.
            dx2 = box[2] - box[0] + 0 * de;
            dy2 = box[3] - box[1] + 1 * de;
            pos = new double[] { box[0] - 0 * de, box[1] - de };
            RettangoloVD = VD1.ActiveDocument.Entities.AddRect(pos, dx2, dy2);
            RettangoloVD.LayerName = Layer_linee_costruzione;


        }


    }
}
