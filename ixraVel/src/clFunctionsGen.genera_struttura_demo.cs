/*
 * Builds a demo platform-frame model in place with two storeys, a rectangular grid of fili, walls
 * along every grid row and column on each storey, optional openings, sloped top edges on the top
 * storey, and wall loads taken from SolaiLegno entries 1 and 2. Everything runs in one pass, in
 * this order: storeys, then fili, then walls placed by looking up filo numbers, then openings,
 * roof heights and loads. The order matters because wall lookups rely on the row-major filo
 * numbering made just before, and the later steps read each wall's Pin, Pfin, s, h and b. The
 * Piani, Fili and Pareti lists of the structure are cleared and refilled, so their previous
 * contents are lost.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Only the structure reference can be replaced through ref, and only when it arrives null.
        /// demo_tipo must not be null because ToLower is called on it. If it contains "xlam" in any
        /// letter case, tipo becomes 2, and every wall receives that value through
        /// inizializza_default.
        /// </summary>
        internal static void genera_struttura_demo(ref clStruttura_platform_frame struttura_platformframe, ref clProgetto Progetto, string demo_tipo)
        {
            if (struttura_platformframe == null)
            {
                // The new instance reaches the caller through ref. Its Pareti, Fili and Piani must
                // exist after construction, because Count is read on them a few lines below.
                struttura_platformframe = new clStruttura_platform_frame();
            }

            if (demo_tipo.ToLower().Contains("xlam")) { struttura_platformframe.tipo = 2; }

            int nmuri = struttura_platformframe.Pareti.Count;
            int nfili = struttura_platformframe.Fili.Count;
            int npiani = struttura_platformframe.Piani.Count;
            if (struttura_platformframe != null)
            {
                struttura_platformframe.bcalcolata = false;
            }
            int i, j, k, l, m;
            double ypar, phi, dy, dz, alfafalda, alfa;
            double[] dr = { 0, 0 };
            // The plan sizes are scaled by 1000 and swap axes. ossY is the extent along x, since
            // fili x runs from 0 to ossY, and ossX is the extent along y. Example: IS_dimX 6 and
            // IS_dimY 4 give ossY 6000 and ossX 4000.
            double ossY = 1000 * struttura_platformframe.IS_dimX;
            double ossX = 1000 * struttura_platformframe.IS_dimY;
            // The storey count is forced to two, whatever IS_npiani held before.
            struttura_platformframe.IS_npiani = 2;
            struttura_platformframe.Piani.Clear();
            clPiano piano_new = new clPiano();
            ypar = 0;

            for (i = 0; i < struttura_platformframe.IS_npiani; i++)
            {
                piano_new = new clPiano();
                // Each storey is 2700 high. h_fond is the running total including the current
                // storey, so storey 1 gets 2700 and storey 2 gets 5400, and h_campagna copies it.
                piano_new.h_interpiano = 2700;
                piano_new.h_fond = piano_new.h_interpiano + ypar;
                ypar += piano_new.h_interpiano;
                piano_new.h_campagna = piano_new.h_fond;
                piano_new.numero = i + 1;
                piano_new.descrizione = "piano " + piano_new.numero.ToString();
                piano_new.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
                // The last storey in the loop gets the roof-storey label.
                if (i == struttura_platformframe.IS_npiani - 1)
                {
                    piano_new.descrizione = "piano copertura (" + piano_new.numero.ToString() + ")";
                }
                struttura_platformframe.Piani.Add(piano_new);

                // This assignment, made after Add, is seen through Piani as long as clPiano is a
                // reference type.
                piano_new.Ts_espl_tipo = Progetto.ParametriCalcolo.calcolo_sismico_opt;
            }



            struttura_platformframe.Fili.Clear();
            clFilo filo_new = new clFilo();
            // The grid sizes swap too. Nfx, the number of fili in each row along x, comes from
            // IS_nparetiY, and Nfy, the number of rows along y, comes from IS_nparetiX. The
            // spacings dx and dfy are finite only with at least two fili per direction.
            int Nfx = struttura_platformframe.IS_nparetiY;
            int Nfy = struttura_platformframe.IS_nparetiX;
            double dx = ossY / (Nfx - 1);
            double dfy = ossX / (Nfy - 1);
            dr = new double[2];
            // Fili are numbered row by row from 1: filo i*Nfx+j+1 sits at (j*dx, i*dfy). Example:
            // ossY 6000, ossX 4000, Nfx 3 and Nfy 2 give dx 3000 and dfy 4000, with fili 1-3 at y
            // 0 and fili 4-6 at y 4000. Every filx and fily computed below assumes this layout.
            for (i = 0; i < Nfy; i++)
            {
                for (j = 0; j < Nfx; j++)
                {
                    filo_new = new clFilo();
                    filo_new.numero = struttura_platformframe.Fili.Count + 1;//progressivo
                    filo_new.x = j * dx;
                    filo_new.y = i * dfy;
                    struttura_platformframe.Fili.Add(filo_new);
                }
            }

            struttura_platformframe.Pareti.Clear();
            clParete_PlatformFrame muro_new = new clParete_PlatformFrame();
            dr = new double[2];
            int filx, fily;
            double dy_pareti_sp = 0;
            // For each storey, rows of fili (IS_nparetiX of them, equal to Nfy) get walls along x
            // first. Columns (IS_nparetiY, equal to Nfx) then get walls along y.
            foreach (clPiano piano in struttura_platformframe.Piani)
            {
                // dy_pareti_sp is the end offset for perimeter walls along x, equal to
                // IS_priorita_pareti_ext times the standard thickness. The column loop uses (1 -
                // IS_priorita_pareti_ext) times it. With the value 1 these walls get a full
                // thickness and the column walls get 0; with 0 it is the reverse.
                dy_pareti_sp = struttura_platformframe.IS_priorita_pareti_ext * struttura_platformframe.parete_std.s;
                for (i = 0; i < struttura_platformframe.IS_nparetiX; i++)
                {
                    // Every wall block follows the same steps: a new number from
                    // get_numero_parete_new, defaults for tipo, a full copy of parete_std, storey
                    // and service class, then Add to Pareti before its geometry is set.
                    muro_new = new clParete_PlatformFrame();
                    muro_new.numero = struttura_platformframe.get_numero_parete_new();
                    muro_new.inizializza_default(struttura_platformframe.tipo);
                    muro_new.classe_servizio = piano.classe_servizio;
                    struttura_platformframe.func_copia_dati_parstd(muro_new, "full");
                    muro_new.piano = piano.numero;
                    struttura_platformframe.Pareti.Add(muro_new);

                    // h is the storey height less cordolo_solaio.h. It is assigned after
                    // func_copia_dati_parstd, so the copied data cannot overwrite it.
                    muro_new.h = piano.h_interpiano - muro_new.cordolo_solaio.h;
                    // Rows 0 and Nfy-1 are perimeter rows. Here scostamenti_fili[1] and [3] take
                    // the same value: -s/2 on the first row and +s/2 on the last. [0] and [2] take
                    // the end offsets.
                    if (i == 0 || i == struttura_platformframe.IS_nparetiX - 1)
                    {
                        //pareti esterne //PROGETTATA IN ORIENTAMENTO Y
                        if (struttura_platformframe.IS_pareti_ext_intere == 0)
                        {
                            //pareti "smontate"
                            muro_new.scostamenti_fili[0] = dy_pareti_sp;
                            // With IS_pareti_ext_intere 0, the whole perimeter row is one wall
                            // from the first to the last filo of the row, with +dy_pareti_sp at
                            // the start and -dy_pareti_sp at the end.
                            muro_new.scostamenti_fili[2] = -dy_pareti_sp;
                            muro_new.scostamenti_fili[1] = -muro_new.s / 2;
                            muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                            // The first row runs from filo 1 to Nfx, and the last row from
                            // Nfx*(Nfy-1)+1 to Nfx*Nfy. In the 3 by 2 grid above, that is 1 to 3
                            // and 4 to 6.
                            filx = 1;
                            fily = Nfx;

                            if (i == struttura_platformframe.IS_nparetiX - 1)
                            {
                                filx = Nfx * (Nfy - 1) + 1;
                                fily = Nfx * Nfy;
                                muro_new.scostamenti_fili[1] = muro_new.s / 2;
                                muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                            }


                            // A failed lookup only shows a message. The wall stays in Pareti
                            // without that filo and generation goes on.
                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }


                            // In this undivided-row branch, func_geometria_da_fili runs only when
                            // the end filo was found.
                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else
                            {
                                muro_new.filo_fin = filo_new;
                                muro_new.func_geometria_da_fili();
                            }
                        }
                        // With IS_pareti_ext_intere above 0, the perimeter row is split into Nfx-1
                        // walls, one per pair of neighbouring fili. The first segment's end offset
                        // [2] is -(IS_pareti_ext_intere-1)*s/2: 0 for the value 1 and -s/2 for 2.
                        if (struttura_platformframe.IS_pareti_ext_intere > 0)
                        {
                            muro_new.scostamenti_fili[0] = dy_pareti_sp;
                            muro_new.scostamenti_fili[2] = -(struttura_platformframe.IS_pareti_ext_intere - 1) * muro_new.s / 2;//attenzione parete centrata in filo
                            muro_new.scostamenti_fili[1] = -muro_new.s / 2;
                            muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                            filx = 1;
                            // The first segment joins fili 1 and 2, or on the last row fili
                            // Nfx*(Nfy-1)+1 and the next one.
                            fily = filx + 1;
                            if (i == struttura_platformframe.IS_nparetiX - 1)
                            {
                                filx = Nfx * (Nfy - 1) + 1;
                                fily = filx + 1;
                                muro_new.scostamenti_fili[1] = muro_new.s / 2;
                                muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                            }

                            // With only two fili per row, the first segment is also the last, so
                            // its end takes -dy_pareti_sp like a corner.
                            if (Nfx == 2) { muro_new.scostamenti_fili[2] = -dy_pareti_sp; };

                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }

                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();

                            //VERIFICA INTERSEZIONE PARETI (Nfx>2)
                            for (j = 2; j < Nfx; j++)
                            {
                                
                                // Segments 2 to Nfx-1 each get a new wall. filx advances by one
                                // per pass, so segment j runs from filx to filx+1. Example: Nfx 4
                                // on the first row gives 1-2 above, then 2-3 and 3-4 here.
                                muro_new = new clParete_PlatformFrame();
                                muro_new.numero = struttura_platformframe.get_numero_parete_new();
                                muro_new.inizializza_default(struttura_platformframe.tipo);
                                struttura_platformframe.func_copia_dati_parstd(muro_new, "full");
                                muro_new.piano = piano.numero;
                                muro_new.classe_servizio = piano.classe_servizio;
                                struttura_platformframe.Pareti.Add(muro_new);

                                muro_new.h = piano.h_interpiano - muro_new.cordolo_solaio.h;

                                filx = filx + 1;
                                fily = filx + 1;
                                // Inner joints use +alfa at the start and -alfa at the end, with
                                // alfa = (IS_pareti_ext_intere-1)*s/2. The final segment (j ==
                                // Nfx-1) ends with -dy_pareti_sp at the far corner, mirroring the
                                // first segment's start.
                                alfa = (struttura_platformframe.IS_pareti_ext_intere - 1) * muro_new.s / 2;
                                muro_new.scostamenti_fili[0] = alfa;
                                muro_new.scostamenti_fili[2] = -alfa;//attenzione parete centrata in filo
                                if (j == Nfx - 1)
                                {
                                    muro_new.scostamenti_fili[2] = -dy_pareti_sp;
                                }

                                muro_new.scostamenti_fili[1] = -muro_new.s / 2;
                                muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];

                                // [1] and [3] follow the first segment's sign rule: -s/2 on the
                                // first row and +s/2 on the last.
                                if (i == struttura_platformframe.IS_nparetiX - 1)
                                {
                                    muro_new.scostamenti_fili[1] = muro_new.s / 2;
                                    muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                                }
                              
                                    filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                                    if (filo_new == null)
                                    {
                                        MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                    }
                                    else { muro_new.filo_in = filo_new; }

                                    filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                                    if (filo_new == null)
                                    {
                                        MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                    }
                                    else { muro_new.filo_fin = filo_new; }

                                    muro_new.func_geometria_da_fili();

                                
                            }

                        }
                    }
                    else
                    {
                        // Interior rows use the standard thickness as alfa for their end offsets,
                        // whatever IS_pareti_ext_intere is. IS_priorita_pareti_int picks the
                        // layout: 1 makes one through wall per interior row, while 0 or any value
                        // above 1 makes one wall per filo pair.
                        alfa = struttura_platformframe.parete_std.s;//due morfie di pareti centrali
                        #region morfia1
                        if (struttura_platformframe.IS_priorita_pareti_int == 1)
                        {
                            // Row i spans fili i*Nfx+1 to i*Nfx+Nfx; for example, row 1 of a
                            // 3-wide grid is fili 4 to 6. [1] and [3] are 0 here, where perimeter
                            // rows use ±s/2.
                            filx = i * Nfx + 1;
                            fily = filx + Nfx - 1;
                            muro_new.scostamenti_fili[0] = alfa;
                            muro_new.scostamenti_fili[2] = -alfa;
                            muro_new.scostamenti_fili[1] = 0;
                            muro_new.scostamenti_fili[3] = 0;

                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }

                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();

                        }
                        #endregion

                        // In the split layout the first segment joins fili i*Nfx+1 and i*Nfx+2.
                        // Its end offset halves to -alfa/2 when more segments follow (Nfx>2) and
                        // stays -alfa when it is the only one.
                        if (struttura_platformframe.IS_priorita_pareti_int == 0 || struttura_platformframe.IS_priorita_pareti_int > 1)
                        {
                            muro_new.scostamenti_fili[1] = 0;
                            muro_new.scostamenti_fili[3] = 0;

                            filx = i * Nfx + 1;
                            fily = filx + 1;
                            muro_new.scostamenti_fili[0] = alfa;
                            muro_new.scostamenti_fili[2] = -alfa;
                            if (Nfx > 2) { muro_new.scostamenti_fili[2] = -alfa / 2; }

                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }
                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();

                            //VERIFICA INTERSEZIONE PARETI (Nfx>2)
                            for (j = 2; j < Nfx; j++)
                            {
                                // Segment j runs from filo i*Nfx+j to the next one. For row 1 with
                                // Nfx 4, that gives 5-6 and 6-7 after 4-5. [1] and [3] are not set
                                // on these walls, so they keep whatever inizializza_default and
                                // func_copia_dati_parstd left.
                                filx = i * Nfx + 1 + j - 1;
                                fily = filx + 1;

                                muro_new = new clParete_PlatformFrame();
                                muro_new.numero = struttura_platformframe.get_numero_parete_new();
                                muro_new.inizializza_default(struttura_platformframe.tipo);
                                struttura_platformframe.func_copia_dati_parstd(muro_new, "full");
                                muro_new.piano = piano.numero;
                                muro_new.classe_servizio = piano.classe_servizio;
                                struttura_platformframe.Pareti.Add(muro_new);

                                muro_new.h = piano.h_interpiano - muro_new.cordolo_solaio.h;
                                // Inner joints split alfa into halves at each end. The final
                                // segment ends with a full -alfa, matching the start of the first
                                // segment.
                                muro_new.scostamenti_fili[0] = alfa / 2;
                                muro_new.scostamenti_fili[2] = -alfa / 2;//attenzione parete centrata in filo
                                if (j == Nfx - 1)
                                {
                                    muro_new.scostamenti_fili[2] = -alfa;
                                }

                                filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                                if (filo_new == null)
                                {
                                    MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                }
                                else { muro_new.filo_in = filo_new; }

                                filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                                if (filo_new == null)
                                {
                                    MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                }
                                else { muro_new.filo_fin = filo_new; }

                                muro_new.func_geometria_da_fili();

                            }


                        }

                    }
                }

                // Column walls use the complementary end offset. With IS_priorita_pareti_ext 1 and
                // s 100, the x perimeter walls above got 100 and these get 0.
                dy_pareti_sp = (1 - struttura_platformframe.IS_priorita_pareti_ext) * struttura_platformframe.parete_std.s;
                for (i = 0; i < struttura_platformframe.IS_nparetiY; i++)
                {
                    muro_new = new clParete_PlatformFrame();
                    muro_new.numero = struttura_platformframe.get_numero_parete_new();
                    muro_new.inizializza_default(struttura_platformframe.tipo);
                    struttura_platformframe.func_copia_dati_parstd(muro_new, "full");
                    muro_new.piano = piano.numero;
                    muro_new.classe_servizio = piano.classe_servizio;
                    struttura_platformframe.Pareti.Add(muro_new);

                    muro_new.h = piano.h_interpiano - muro_new.cordolo_solaio.h;
                    // Columns 0 and Nfx-1 are perimeter columns. Here [1] and [3] are +s/2 on the
                    // first column and -s/2 on the last, the reverse of the sign rule used for
                    // rows.
                    if (i == 0 || i == struttura_platformframe.IS_nparetiY - 1)
                    {
                        //pareti esterne
                        if (struttura_platformframe.IS_pareti_ext_intere == 0)
                        {
                            //pareti "smontate"
                            muro_new.scostamenti_fili[0] = dy_pareti_sp;
                            muro_new.scostamenti_fili[2] = -dy_pareti_sp;
                            muro_new.scostamenti_fili[1] = + muro_new.s / 2;
                            muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];

                            // An undivided column wall runs from the column's first filo to its
                            // last. Column 0 spans fili 1 to Nfx*(Nfy-1)+1 and the last column
                            // spans Nfx to Nfx*Nfy; in the 3 by 2 grid, that is 1 to 4 and 3 to 6.
                            filx = 1;
                            fily = Nfx * (Nfy - 1) + 1;
                            if (i == struttura_platformframe.IS_nparetiY - 1)
                            {
                                filx = Nfx;
                                fily = Nfx * Nfy;
                                muro_new.scostamenti_fili[1] = -muro_new.s / 2;
                                muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                            }

                            // Here func_geometria_da_fili runs after both lookups, whether or not
                            // they succeeded.
                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }
                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();


                        }
                        if (struttura_platformframe.IS_pareti_ext_intere > 0)
                        {
                            //primo "muro"
                            muro_new.scostamenti_fili[0] = dy_pareti_sp;
                            muro_new.scostamenti_fili[2] = -(struttura_platformframe.IS_pareti_ext_intere - 1) * muro_new.s / 2;//attenzione parete centrata in filo
                            muro_new.scostamenti_fili[1] = muro_new.s / 2;
                            muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];

                            // Split column walls step by Nfx, because neighbouring fili in a
                            // column are one row apart. The first segment joins 1 and 1+Nfx, or on
                            // the last column Nfx and 2*Nfx.
                            filx = 1;
                            fily = filx + Nfx;
                            if (i == struttura_platformframe.IS_nparetiY - 1)
                            {
                                filx = Nfx;
                                fily = filx + Nfx;
                                muro_new.scostamenti_fili[1] = -muro_new.s / 2;
                                muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                            }

                            // The test is on Nfy. Here the single-segment case for a
                            // column is decided by the row count of the grid.
                            if (Nfy == 2) { muro_new.scostamenti_fili[2] = -dy_pareti_sp; };

                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }
                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();

                            //VERIFICA INTERSEZIONE eventuali filasse           

                          
                            for (j = 2; j < Nfy; j++)
                            {
                                muro_new = new clParete_PlatformFrame();
                                muro_new.numero = struttura_platformframe.get_numero_parete_new();
                                muro_new.inizializza_default(struttura_platformframe.tipo);
                                struttura_platformframe.func_copia_dati_parstd(muro_new, "full");
                                muro_new.piano = piano.numero;
                                muro_new.classe_servizio = piano.classe_servizio;
                                struttura_platformframe.Pareti.Add(muro_new);

                                muro_new.h = piano.h_interpiano - muro_new.cordolo_solaio.h;

                                // Each further segment moves up one row. Example: Nfx 3, Nfy 3,
                                // column 0 gives 1-4 above, then 4-7 here. Being j == Nfy-1, this
                                // segment takes -dy_pareti_sp at its end.
                                filx += Nfx;
                                fily = filx + Nfx;
                                // Inner joints use ±(IS_pareti_ext_intere-1)*s/2, the same rule as
                                // the split perimeter rows.
                                alfa = (struttura_platformframe.IS_pareti_ext_intere-1) * muro_new.s / 2;
                                muro_new.scostamenti_fili[0] = alfa;
                                muro_new.scostamenti_fili[2] = -alfa;
                                if (j == Nfy - 1)
                                {
                                    muro_new.scostamenti_fili[2] = -dy_pareti_sp;
                                }

                                muro_new.scostamenti_fili[1] = +muro_new.s / 2;
                                muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                                if (i == struttura_platformframe.IS_nparetiY - 1)
                                {
                                    muro_new.scostamenti_fili[1] = -muro_new.s / 2;
                                    muro_new.scostamenti_fili[3] = muro_new.scostamenti_fili[1];
                                }

                                filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                                if (filo_new == null)
                                {
                                    MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                }
                                else { muro_new.filo_in = filo_new; }
                                filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                                if (filo_new == null)
                                {
                                    MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                }
                                else { muro_new.filo_fin = filo_new; }
                                muro_new.func_geometria_da_fili();
                            }


                        }

                    }
                    else
                    {
                        // An interior column becomes one through wall only for
                        // IS_priorita_pareti_int 0, the opposite of the row case. So 0 leaves rows
                        // split and columns whole, 1 the reverse, and values above 1 split both.
                        alfa = struttura_platformframe.parete_std.s;//due morfie di pareti centrali
                        #region morfia2
                        if (struttura_platformframe.IS_priorita_pareti_int == 0)
                        {
                            // Interior column i spans fili i+1 to (Nfy-1)*Nfx+i+1; for example,
                            // column 1 in a 3 by 3 grid is fili 2 to 8. [1] and [3] are 0 as for
                            // interior rows.
                            filx = i + 1;
                            fily = (Nfy - 1) * Nfx + filx;
                            muro_new.scostamenti_fili[0] = alfa;
                            muro_new.scostamenti_fili[2] = -alfa;
                            muro_new.scostamenti_fili[1] = 0;
                            muro_new.scostamenti_fili[3] = 0;

                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }
                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();

                        }
                        if (struttura_platformframe.IS_priorita_pareti_int > 0)
                        {
                            muro_new.scostamenti_fili[1] = 0;
                            muro_new.scostamenti_fili[3] = 0;

                            // The first split segment joins filo i+1 and the filo one row up. Its
                            // end offset halves when Nfy > 2, as in the row case.
                            filx = i + 1;
                            fily = Nfx + filx;
                            muro_new.scostamenti_fili[0] = alfa;
                            muro_new.scostamenti_fili[2] = -alfa;
                            // The first segment is trimmed by half a thickness only when Nfy>2.
                            // The loop below makes extra segments according to Nfy.
                            if (Nfy > 2) { muro_new.scostamenti_fili[2] = -alfa / 2; }

                            filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_in = filo_new; }
                            filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                            if (filo_new == null)
                            {
                                MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                            }
                            else { muro_new.filo_fin = filo_new; }

                            muro_new.func_geometria_da_fili();

                            //VERIFICA INTERSEZIONE PARETI (Nfx>2)
                            

                            for (j = 2; j < Nfy; j++)
                            {
                                // Segment j joins filo i+1+(j-1)*Nfx and the filo one row above
                                // it. For column 1 with Nfx 3, that is 5-8 after 2-5.
                                filx = i + 1 + (j - 1) * Nfx;
                                fily = filx + Nfx;

                                muro_new = new clParete_PlatformFrame();
                                muro_new.numero = struttura_platformframe.get_numero_parete_new();
                                muro_new.inizializza_default(struttura_platformframe.tipo);
                                // tag holds "copyfull" only while func_copia_dati_parstd runs, and
                                // is empty afterwards. No other wall block sets tag.
                                muro_new.tag = "copyfull";
                                struttura_platformframe.func_copia_dati_parstd(muro_new, "full");
                                muro_new.tag = "";
                                muro_new.piano = piano.numero;
                                muro_new.classe_servizio = piano.classe_servizio;
                                struttura_platformframe.Pareti.Add(muro_new);

                                muro_new.h = piano.h_interpiano - muro_new.cordolo_solaio.h;
                                muro_new.scostamenti_fili[0] = alfa/2;
                                muro_new.scostamenti_fili[2] = -alfa/2;
                                if (j == Nfy - 1)
                                {
                                    muro_new.scostamenti_fili[2] = -alfa;
                                }

                                filo_new = func_Find_filofisso("", filx, ref struttura_platformframe.Fili);
                                if (filo_new == null)
                                {
                                    MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                }
                                else { muro_new.filo_in = filo_new; }
                                filo_new = func_Find_filofisso("", fily, ref struttura_platformframe.Fili);
                                if (filo_new == null)
                                {
                                    MessageBox.Show("Impossibile trovare il filo fisso inziale della parete " + muro_new.numero.ToString());
                                }
                                else { muro_new.filo_fin = filo_new; }

                                muro_new.func_geometria_da_fili();

                            }


                           
                        }
                        #endregion
                    }
                }
            }

            //aperture
            clApertura apertura_new;
            clSovraccarico carico_new;
            // Openings are added to every wall on every storey when IS_apertura_esiste is 1 and
            // IS_aperture_numero is positive. IS_apertura supplies b, h and y for each one.
            if (struttura_platformframe.IS_apertura_esiste == 1 && struttura_platformframe.IS_aperture_numero > 0)
            {
                foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                {
                    //calcolo divsione aperture
                    for (i = 0; i < struttura_platformframe.IS_aperture_numero; i++)
                    {
                        // Opening i starts at IS_aperture_distanza_In plus i steps of (passo + b).
                        // Example: distanza_In 500, passo 1000 and b 900 give opening 0 at
                        // 500-1400 and opening 1 at 2400-3300.
                        double Deltax = struttura_platformframe.IS_aperture_distanza_In + i * (struttura_platformframe.IS_aperture_passo + struttura_platformframe.IS_apertura.b);
                        double x2 = Deltax + struttura_platformframe.IS_apertura.b;
                        dr = new double[] { Deltax, x2 };

                        j = 0;
                        // j flags a wall as interior. A wall whose rounded cosine of
                        // geomAngle(Pin, Pfin) is 0 qualifies when Pin[0] is more than 2*s from
                        // both 0 and ossY. A wall with cosine 1 qualifies when Pin[1] is more than
                        // 2*s from both 0 and ossX.
                        alfa = 2 * par.s;
                        dy = System.Math.Round(System.Math.Cos(geomAngle(par.Pin, par.Pfin)), 2);
                        dz = System.Math.Round(System.Math.Sin(geomAngle(par.Pin, par.Pfin)), 2);
                        if (System.Math.Min(par.Pin[0], ossY - par.Pin[0]) > alfa && System.Math.Round(dy, 4) == 0) { j = 1; }
                        if (System.Math.Min(par.Pin[1], ossX - par.Pin[1]) > alfa && System.Math.Round(dy, 4) == 1) { j = 1; }

                        apertura_new = new clApertura();
                        apertura_new.x = dr[0];
                        apertura_new.y = struttura_platformframe.IS_apertura.y;
                        apertura_new.b = struttura_platformframe.IS_apertura.b;
                        apertura_new.h = struttura_platformframe.IS_apertura.h;
                        // On flagged walls the opening drops to y 0 and grows by the old y, so its
                        // top edge stays put. For example, y 900 and h 1200 become y 0 and h 2100.
                        if (j == 1)
                        {
                            apertura_new.h = apertura_new.h + apertura_new.y;
                            apertura_new.y = 0;
                        }
                        // An opening whose top is above the wall height h, or whose right edge
                        // passes b minus distanza_In, is skipped. Since x grows with i, once the
                        // width test fails, every later opening fails it too.
                        if (apertura_new.h + apertura_new.y > par.h) { continue; }
                        if (apertura_new.x + apertura_new.b > par.b - struttura_platformframe.IS_aperture_distanza_In) { continue; }
                        par.Aperture.Add(apertura_new);
                        // numero is the 1-based position in the wall's Aperture list, so skipped
                        // openings leave no gaps in the numbering.
                        apertura_new.numero = par.Aperture.Count;

                    }
                }
            }


            //CArichi piano non all'ultimo
            clPiano piano_attivo = struttura_platformframe.Piani[struttura_platformframe.Piani.Count - 1];
            {
                // piano_attivo, taken just above, is the last storey. Roof heights and roof loads
                // apply only to its walls, and floor loads only to walls on the other storeys.
                clSolaioLegno solaio_new = null;
                int orientamento;

                #region "Copertura timpano?"
                // This block runs when IS_copertura_alfa is non-zero; piano_new still holds the
                // last storey built, so it is not null here. alfa is the central line the slope is
                // measured from: ossX/2 for orditura 0 and ossY/2 for 1. orditura 2 forces a zero
                // slope, and neither height branch below runs for it.
                if (piano_new != null && struttura_platformframe.IS_copertura_alfa != 0)
                {
                    alfa = ossX / 2;
                    if (struttura_platformframe.IS_copertura_orditura == 1) { alfa = ossY / 2; }

                    orientamento = struttura_platformframe.IS_copertura_orditura;
                    alfafalda = struttura_platformframe.IS_copertura_alfa * Math.PI / 180;
                    if (struttura_platformframe.IS_copertura_orditura == 2) { alfafalda = 0; }

                    // dy_Supp is the rise at the central line, rounded to whole units. Example:
                    // ossX 8000 and 30 degrees give alfa 4000, tan 0.5774 and dy_Supp 2309.
                    double dy_Supp = Math.Round(Math.Tan(alfafalda) * alfa, 0);
                    foreach (clParete_PlatformFrame Muro in struttura_platformframe.Pareti)
                    {
                        if (Muro.piano != piano_attivo.numero) { continue; }
                        dy = Math.Round(Math.Cos(geomAngle(Muro.Pin, Muro.Pfin)), 2);
                        dz = Math.Round(Math.Sin(geomAngle(Muro.Pin, Muro.Pfin)), 2);
                        if (orientamento == 0)
                        {
                            // For orientamento 0, a wall with rounded sine 0 (constant y) gets the
                            // single offset dy_Supp - tan*|y - alfa| at both ends. In the example
                            // a wall at y 0 gets 0 and one at y 4000 gets 2309.
                            if (dz == 0) { ypar = Math.Abs(Muro.Pin[1] - alfa); dx = dy_Supp - Math.Tan(alfafalda) * ypar; dx = Math.Round(dx, 0); Muro.scostamenti_z_sup = new double[] { dx, dx }; }
                            // A wall with rounded cosine 0 gets a separate offset per end, written
                            // into an existing scostamenti_z_sup, which must already have two
                            // slots.
                            if (dy == 0)
                            {
                                ypar = Math.Abs(Muro.Pin[1] - alfa); dx = dy_Supp - Math.Tan(alfafalda) * ypar;
                                dx = Math.Round(dx, 0);
                                Muro.scostamenti_z_sup[0] = dx;
                                ypar = Math.Abs(Muro.Pfin[1] - alfa);
                                dx = dy_Supp - Math.Tan(alfafalda) * ypar;
                                dx = Math.Round(dx, 0); Muro.scostamenti_z_sup[1] = dx;

                                // colmo is set only when Pin lies below alfa and Pfin above it. A
                                // wall from y 0 to 8000 gets end offsets 0 and 0, colmo_x 4000
                                // (the distance from Pin) and colmo_h 2309 (dy_Supp minus the
                                // start offset).
                                if (Muro.Pin[1] < alfa && Muro.Pfin[1] > alfa)
                                {
                                    dx = alfa - Muro.Pin[1]; Muro.colmo_x = dx; Muro.colmo_h = dy_Supp - Muro.scostamenti_z_sup[0];
                                }
                            }
                        }
                        // orientamento 1 repeats the same rules with x in place of y. Walls with
                        // rounded sine 1 get a uniform offset, and walls with rounded cosine 1 get
                        // a sloped one.
                        if (orientamento == 1)
                        {
                            if (dz == 1) { ypar = Math.Abs(Muro.Pin[0] - alfa); dx = dy_Supp - Math.Tan(alfafalda) * ypar; dx = Math.Round(dx, 0); Muro.scostamenti_z_sup = new double[] { dx, dx }; }
                            if (dy == 1)
                            {
                                ypar = Math.Abs(Muro.Pin[0] - alfa); dx = dy_Supp - Math.Tan(alfafalda) * ypar;
                                dx = Math.Round(dx, 0);
                                Muro.scostamenti_z_sup[0] = dx;
                                ypar = Math.Abs(Muro.Pfin[0] - alfa);
                                dx = dy_Supp - Math.Tan(alfafalda) * ypar;
                                dx = Math.Round(dx, 0);
                                Muro.scostamenti_z_sup[1] = dx;

                                if (Muro.Pin[0] < alfa && Muro.Pfin[0] > alfa)
                                {
                                    dx = alfa - Muro.Pin[0]; Muro.colmo_x = dx; Muro.colmo_h = dy_Supp - Muro.scostamenti_z_sup[0];
                                }
                            }
                        }
                        // colmo_timpano is copied to every top-storey wall, for any orientation.
                        Muro.colmo_timpano = struttura_platformframe.IS_copertura_timpano;
                    }

                }
                #endregion

                #region "Generazione Carico di solaio"
                // Floor loads use SolaiLegno entry 1. A message is shown when it is missing. With
                // IS_solai_orditura 2 or more the loads are skipped without a message.
                solaio_new = func_find_solaioLegno("", 1, ref struttura_platformframe.SolaiLegno);
                if (solaio_new == null && struttura_platformframe.IS_solai_orditura < 2)
                {
                    MessageBox.Show("Impossibile generare anche i carichi di solaio: \n solaio 1 non trovato in archivio");
                }
                if (solaio_new != null && struttura_platformframe.IS_solai_orditura < 2)
                {
                    orientamento = struttura_platformframe.IS_solai_orditura;
                    foreach (clParete_PlatformFrame Muro in struttura_platformframe.Pareti)
                    {
                        // orientamento 0 skips walls with rounded cosine 1, and orientamento 1
                        // skips those with cosine 0, so the loaded wall family depends on the span
                        // direction.
                        if (Muro.piano == piano_attivo.numero) { continue; }
                        dy = System.Math.Round(System.Math.Cos(geomAngle(Muro.Pin, Muro.Pfin)), 2);
                        dz = System.Math.Round(System.Math.Sin(geomAngle(Muro.Pin, Muro.Pfin)), 2);
                        if (dy == 1 && orientamento == 0) { continue; }
                        if (dy == 0 && orientamento == 1) { continue; }
                        // Each side starts with half a grid spacing: ossY/(Nfx-1)/2, equal to
                        // dx/2, for orientamento 0, and dfy/2 for 1. With dx 3000 each side gets
                        // 1500. alfa feeds the _dx widths and dr[1] the _sx widths.
                        alfa = ossY / (Nfx - 1) / 2;
                        if (orientamento == 1) { alfa = dfy / 2; }
                        dr[1] = alfa;

                        // ypar, 1.5 times the thickness of the last wall built (muro_new), is the
                        // edge distance that marks a perimeter wall. Walls near y 0 or near x ossY
                        // lose alfa; walls near y ossX or near x 0 lose dr[1].
                        ypar = 3 * muro_new.s / 2;
                        if (dy == 1 && Muro.Pin[1] < ypar) { alfa = 0; }
                        if (dy == 1 && ossX - Muro.Pin[1] < ypar) { dr[1] = 0; }
                        if (dy == 0 && Muro.Pin[0] < ypar) { dr[1] = 0; }
                        if (dy == 0 && ossY - Muro.Pin[0] < ypar) { alfa = 0; }

                        carico_new = new clSovraccarico();
                        carico_new.solaio_numero = solaio_new.numero;
                        carico_new.descrizione = solaio_new.descrizione;
                        carico_new.solaio_carico_automatico = 1;
                        // The solaio's load is copied. carico_pp is replaced by peso_proprio_KNmq
                        // when it holds -1, or when the solaio's trave.Carico_solaio is set to
                        // automatic (1).
                        carico_new.carico.copia_da_carico(solaio_new.carico);
                        if (carico_new.carico.carico_pp == -1 || solaio_new.trave.Carico_solaio.solaio_carico_automatico == 1)
                        {
                            carico_new.carico.carico_pp = solaio_new.peso_proprio_KNmq();
                        }

                        carico_new.dXin = 0 * Muro.s / 2;
                        carico_new.dXfin = 0 * Muro.s / 2;
                        // A foreach iteration variable cannot be passed by ref, so a local copy of
                        // the reference goes to calcola_L_da_parete.
                        clParete_PlatformFrame Muro_carico = Muro;
                        carico_new.calcola_L_da_parete(ref Muro_carico);

                        // The load number is 1-based within the wall's carichi list. Both ends get
                        // the same width on each side.
                        carico_new.numero = Muro.carichi.Count + 1;
                        carico_new.solaio_Lin_dx = alfa;
                        carico_new.solaio_Lfin_dx = alfa;
                        carico_new.solaio_Lfin_sx = dr[1];
                        carico_new.solaio_Lin_sx = dr[1];



                        Muro.carichi.Add(carico_new);
                    }
                }
                #endregion

                #region "Generazione Carichi copertura"
                // Roof loads use SolaiLegno entry 2 on top-storey walls only. They need
                // IS_copertura_genera_carichi 1 and orditura below 2.
                if (struttura_platformframe.IS_copertura_genera_carichi == 1 && struttura_platformframe.IS_copertura_orditura < 2)
                {
                    solaio_new = func_find_solaioLegno("", 2, ref struttura_platformframe.SolaiLegno);
                    if (solaio_new == null && struttura_platformframe.IS_copertura_orditura < 2)
                    {
                        MessageBox.Show("Impossibile generare anche i carichi di solaio: \n solaio di copertura non trovato in archivio");
                    }
                    if (solaio_new != null && struttura_platformframe.IS_copertura_orditura < 2)
                    {
                        orientamento = struttura_platformframe.IS_copertura_orditura;

                        double dy_sporgenza = struttura_platformframe.IS_copertura_sporgenza;
                        double dy_spiovente = struttura_platformframe.IS_copertura_spiovente;
                        foreach (clParete_PlatformFrame Muro in struttura_platformframe.Pareti)
                        {
                            if (Muro.piano != piano_attivo.numero) { continue; }
                            dy = System.Math.Round(System.Math.Cos(geomAngle(Muro.Pin, Muro.Pfin)), 2);
                            dz = System.Math.Round(System.Math.Sin(geomAngle(Muro.Pin, Muro.Pfin)), 2);
                            if (dy == 1 && orientamento == 0) { continue; }
                            if (dy == 0 && orientamento == 1) { continue; }
                            alfa = ossY / (Nfx - 1) / 2;
                            if (orientamento == 1) { alfa = dfy / 2; }
                            dr[1] = alfa;

                            ypar = 3 * muro_new.s / 2;
                            // This is the same width rule as floor loads, but the outer side of a
                            // perimeter wall takes IS_copertura_sporgenza instead of 0. The edge
                            // test here also includes a wall exactly at ypar.
                            if (dy == 1 && Muro.Pin[1] <= ypar) { alfa = dy_sporgenza; }
                            if (dy == 1 && ossX - Muro.Pin[1] <= ypar) { dr[1] = dy_sporgenza; }
                            if (dy == 0 && Muro.Pin[0] <= ypar) { dr[1] = dy_sporgenza; }
                            if (dy == 0 && ossY - Muro.Pin[0] <= ypar) { alfa = dy_sporgenza; }


                            carico_new = new clSovraccarico();
                            carico_new.solaio_numero = solaio_new.numero;
                            carico_new.descrizione = solaio_new.descrizione;
                            carico_new.solaio_carico_automatico = 1;
                            carico_new.carico.copia_da_carico(solaio_new.carico);
                            // Roof loads are forced to distribuito. Floor loads keep whatever flag
                            // came from the copied solaio load.
                            carico_new.carico.distribuito = true;
                            if (carico_new.carico.carico_pp == -1 || solaio_new.trave.Carico_solaio.solaio_carico_automatico == 1)
                            {
                                carico_new.carico.carico_pp = solaio_new.peso_proprio_KNmq();
                            }

                            carico_new.dXin = 0 * Muro.s / 2;
                            carico_new.dXfin = 0 * Muro.s / 2;
                            clParete_PlatformFrame Muro_carico = Muro;
                            carico_new.calcola_L_da_parete(ref Muro_carico);

                            carico_new.numero = Muro.carichi.Count + 1;
                            carico_new.solaio_Lin_dx = alfa;
                            carico_new.solaio_Lfin_dx = alfa;
                            carico_new.solaio_Lfin_sx = dr[1];
                            carico_new.solaio_Lin_sx = dr[1];



                            // An end within ypar of the plan edge gets dXin or dXfin set to
                            // -IS_copertura_spiovente, replacing the zero above. The cosine-1
                            // tests can fire only for orientamento 1, because orientamento 0
                            // skipped those walls.
                            if (dy == 1 && Muro.Pin[0] < ypar) { carico_new.dXin = -dy_spiovente; }
                            if (dy == 1 && ossY - Muro.Pfin[0] <= ypar) { carico_new.dXfin = -dy_spiovente; }
                            if (dy == 0 && Muro.Pin[1] <= ypar) { carico_new.dXin = -dy_spiovente; }
                            if (dy == 0 && ossX - Muro.Pfin[1] <= ypar) { carico_new.dXfin = -dy_spiovente; }

                            Muro.carichi.Add(carico_new);

                        }
                    }
                }
                #endregion

                // The structure's own piano_attivo field, unlike the local of the same name that
                // held the top storey, is set to storey number 1.
                struttura_platformframe.piano_attivo = 1;
            }

        }
    }
}
