/*
 * Fills the clBloccoPiastre passed by reference with the fixed data of the component that the tipo
 * string selects. That data covers dimensions, resistance tables, connector lists and counts, the
 * anchor layout in Ancoraggio and, for many tipo values, a new list of clPiastra objects carrying
 * clForatura hole patterns. The method first clears the plate list and the anchor-type list, reads
 * one flag from the block's Parametri, and applies defaults shared by every tipo with a common
 * prefix. A chain of separate if statements (not else-if) then compares tipo, and a matching
 * branch overwrites the fields it writes, whatever the block held on entry. Hole patterns are laid
 * out either by foratura_calcola_fori, fed a start offset built from the branch's edge distances,
 * or by adding one clForo directly. WHT_imposta_resistenze runs midway with the state written so
 * far, and several branches rewrite the local tipo so that no later comparison matches.
 */
using System;
using System.Linq;
using System.Management;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        // imposta geometrica angolare
        public static void angolare_compila_dati(
          ref clBloccoPiastre angolare,
          string tipo,
          int iXlam)
        {
            // The entry value of angolare_disposizione is kept in a local because several branches
            // further down write it back into the field. For those tipo values the block leaves
            // with the disposizione it came in with, even if WHT_imposta_resistenze, which runs
            // before all of those branches, changed the field.
            int angolare_disposizione = angolare.angolare_disposizione;
            clPiastra piastra = new clPiastra();
            clForatura foratura = new clForatura();
            // Start offset shared by the four branches with four connector options (L1 from 440 to
            // 740). Each of them rewrites both elements just before calling foratura_calcola_fori,
            // and a given tipo can match only one of them, so nothing carries over between them.
            double[] dist_i = new double[2];
            // Reset so that a tipo whose branch builds no anchor-type list leaves the block with
            // null, not with the list of a component chosen on an earlier call. The generic shear
            // plate and the nail-only plates are such tipo values. Code that reads
            // angolare_ancoraggi_tipi therefore has to accept null.
            angolare.angolare_ancoraggi_tipi = null;
            // Only 2 survives as a distinct value; any other value, such as 1 or -1, becomes 0.
            // This happens before iXlam reaches WHT_imposta_resistenze and the comparisons below.
            if (iXlam != 2)
                iXlam = 0;
            // The plate list is rebuilt on every call, and every branch that models plates appends
            // to this empty list. A tipo whose branch adds none leaves the list empty, so the
            // fori_salva loop at the end does nothing for it.
            angolare.piastre.Clear();
            // Shared scratch value for the branches below. b_libero holds a plate's b minus the
            // span of one hole row, and half of it becomes dist_lato_long, which centres that row.
            // Every branch that reads b_libero assigns it earlier in the same branch.
            double b_libero;
            // Shared scratch value holding the span of a hole pattern in the other direction,
            // (rows − 1) × pitch. The branches that set angolare.tipo to "piastra_trazione"
            // subtract it from h to place the start of their grid.
            double y;
            int iwasher = 0;
            // The flag becomes 1 only when a parameter tagged "washer_exist" exists in
            // angolare.Parametri and its value is exactly the string "1". A missing parameter,
            // "0", "true" or " 1" all leave it 0. The flag is read once here and reaches only
            // WHT_imposta_resistenze.
            clParametro p_washer = func_Find_parametro("washer_exist", ref angolare.Parametri);
            if (p_washer != null && p_washer.value == "1")
                iwasher = 1;
            // Defaults for every tipo that starts with this prefix. That covers the sized
            // components handled next, and also the plate variants and the size-parsed variant
            // further down. Those later branches override tipo, angolare_tipo, the steel text and
            // other fields written here; any field they leave alone keeps the value set in this
            // block.
            if (tipo.StartsWith("WHT"))
            {
                angolare.tipo = "HD";
                angolare.angolare_acciaio = "S355+FeZn 12c";
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                // R2k_tot and R4k_tot start as two-element zero arrays for the whole prefix
                // family. None of the sized branches in this method assigns either of them again;
                // only the plate variants and the size-parsed variant replace R2k_tot.
                angolare.angolare_R2k_tot = new double[2];
                angolare.angolare_R4k_tot = new double[2];
                // Default for angolare_s. The first five sized branches replace it with their own
                // value, while those with L1 from 340 to 740 do not assign angolare_s and keep
                // this 3.0.
                angolare.angolare_s = 3.0;
                angolare.angolare_tipo = "WHT";
            }
            // Branch for the size with L1 = 250. Besides dimensions and tables, it builds two
            // clPiastra entries: the first carries a staggered small-hole grid laid out by
            // foratura_calcola_fori, the second one large hole placed directly. It also sets
            // Ancoraggio to a single anchor whose edge distances come from fori_dist_L2.
            if (tipo == "WHT15")
            {
                angolare.angolare_L1 = 250.0;
                angolare.angolare_L2 = 62.5;
                angolare.angolare_codice = "WHT15";
                angolare.angolare_descrizione = "angolare WHT15";
                angolare.angolare_b = 60.0;
                angolare.angolare_s = 2.5;
                angolare.angolare_ancoraggi_d = 20.0;
                angolare.angolare_ancoraggi_d4 = 32.5;
                angolare.angolare_legno_cemento = 1;
                // Resistance pairs and connector counts are literal tables that belong to this
                // size. The counts already have four entries, so the padding at the end of the
                // method leaves them unchanged.
                angolare.angolare_R1k_tot = new double[2]
                {
          31.4,
          47.1
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          9,
          9,
          15,
          15
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                // Three connector descriptions. Their number fixes the column count of R1k_timber
                // below, so angolare_connettore, which acts as a column index, must stay below 3.
                angolare.angolare_connettori = new string[3]
                {
          "chiodi LBA d4.0x60",
           "viti LBS d5.0x70",
          "viti LBSH d5.0x50"
                };
                // Rows 0 and 1 of R1k_timber each hold one value per connector, in the order of
                // angolare_connettori. The array is sized from that list, so adding a connector
                // string means adding a value to each row here.
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                // A connector index left over from a component with more connectors (for example
                // 3) would fall outside this table, so it is reset to 0. Values 0, 1 and 2 are
                // kept.
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 22.6;
                angolare.angolare_R1k_timber[0, 1] = 20.3;
                angolare.angolare_R1k_timber[0, 2] = 20.2;
                angolare.angolare_R1k_timber[1, 0] = 36.8;
                angolare.angolare_R1k_timber[1, 1] = 35.6;
                angolare.angolare_R1k_timber[1, 2] = 35.3;
                // The anchor-type list, set to null at the start, is rebuilt here with two entries
                // for this size.
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "EPO-FIX 8.8 - M20 x 245";
                angolare.angolare_ancoraggi_tipi[1] = "EPO-FIX 8.8 - M20 x 330";
                // Edge distances for the first plate. [0] becomes the second element of the start
                // offset passed to foratura_calcola_fori, [1] becomes the first element and
                // dist_lato_long, and [2] becomes dist_lato_trasv.
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          140.0,
          10.0,
          10.0,
          10.0
                };
                // Distances for the second plate and the anchor. [0] is both tirafondi_dbordo_Y
                // and the second coordinate of the large hole, and [1] is tirafondi_dbordo_X and
                // passo_trasv. The pairs [1]/[3] and [0]/[2] are reduced with Math.Min to the edge
                // distances of the hole pattern.
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          32.5,
          30.0,
          30.0,
          30.0
                };
                // One anchor in each direction, so both pitches are 0. The edge distances reuse
                // fori_dist_L2, so the anchor and the large hole share the offsets 30 and 32.5 in
                // this branch.
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                // First plate. b and h are taken from angolare_b and angolare_L1, 60 and 250 here,
                // and the tag "angolare-1" tells it apart from the second plate built below.
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.s = 2.5;
                piastra.tag = "angolare-1";
                // Small-hole grid of 5 longitudinal by 3 transverse rows with pitches 40 and 10
                // and sfalsamento_file = 2. The pattern fields and edge distances are all written
                // before foratura_calcola_fori receives this clForatura.
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 3;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                // Start offset for the grid: element 0 comes from fori_dist_L1[1] and element 1
                // from fori_dist_L1[0], giving {10, 140} here.
                double[] dist_i1 = new double[2]
                {
          angolare.angolare_fori_dist_L1[1],
          angolare.angolare_fori_dist_L1[0]
                };
                // Every first-plate grid in the sized branches is laid out with these same
                // trailing arguments: 10000.0, π/2 and three zeros. Only the clForatura and the
                // start offset differ from size to size.
                foratura_calcola_fori(foratura, 10000.0, dist_i1, Math.PI / 2.0, 0.0, 0.0, 0.0);
                // Second plate, with the same b and an h of angolare_L2 (62.5 here), tagged
                // "angolare-2".
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                // One large hole (d = 22) modelled as a one-by-one pattern. Its position is not
                // computed by foratura_calcola_fori; it is written as a single clForo a few lines
                // below.
                foratura = new clForatura();
                foratura.d = 22.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                // passo_trasv takes fori_dist_L2[1], which is 30 here.
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                // Each edge distance of the single hole is the smaller value of an opposite pair:
                // min(30, 30) = 30 across and min(32.5, 30) = 30 along.
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                // The hole is added by hand with the same d as its pattern. Pin is {b / 2,
                // fori_dist_L2[0]}, here {30, 32.5}, so it sits halfway along b at the anchor's Y
                // edge distance.
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 290. It has the same two-plate structure as the
            // previous branch, but its grid has four transverse rows and the second row of
            // R1k_timber holds larger values. It also sets Rk_acciaio and Rk_cls, which the
            // previous branch does not assign.
            if (tipo == "WHT20")
            {
                angolare.angolare_L1 = 290.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_codice = "WHT20";
                angolare.angolare_descrizione = "angolare WHT20";
                angolare.angolare_b = 60.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 20.0;
                angolare.angolare_ancoraggi_d4 = 33.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          31.4,
          47.1
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          12,
          12,
          20,
          20
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[3]
                {
          "chiodi LBA d4.0x60",
          "viti LBS d5.0x70",
          "viti LBSH d5.0x50"
                };
                // Two rows by three connector columns, so a connector index from 0 to 2 addresses
                // both rows.
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 22.6;
                angolare.angolare_R1k_timber[0, 1] = 20.3;
                angolare.angolare_R1k_timber[0, 2] = 20.2;
                angolare.angolare_R1k_timber[1, 0] = 48.1;
                angolare.angolare_R1k_timber[1, 1] = 48.3;
                angolare.angolare_R1k_timber[1, 2] = 47.9;
                angolare.angolare_Rk_acciaio = new double[2]
                {
          30.0,
          40.0
                };
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "EPO-FIX 8.8 - M20 x 245";
                angolare.angolare_ancoraggi_tipi[1] = "EPO-FIX 8.8 - M20 x 330";
                // Rk_cls has as many entries as angolare_ancoraggi_tipi above, so one index can
                // address both.
                angolare.angolare_Rk_cls = new double[2]
                {
          40.3,
          56.7
                };
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          140.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          32.5,
          30.0,
          30.0,
          30.0
                };
                // Same single-anchor layout as the previous size: dbordo_X 30 and dbordo_Y 32.5,
                // taken from the unchanged fori_dist_L2.
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.s = 2.5;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                // Four transverse rows instead of three; every other grid setting matches the
                // previous size.
                foratura.numero_file_trasv = 4;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                // The start offset is again {10, 140}, because fori_dist_L1 is identical to the
                // previous size.
                double[] dist_i2 = new double[2]
                {
          angolare.angolare_fori_dist_L1[1],
          angolare.angolare_fori_dist_L1[0]
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i2, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 22.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                // The hole lands at {60 / 2, 32.5} = {30, 32.5}, as in the previous size.
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 400 and b = 80. R1k_tot is left as a zero pair.
            // fori_dist_L2 is derived from angolare_b and angolare_L2, so those two are assigned
            // earlier in the branch.
            if (tipo == "WHT30")
            {
                angolare.angolare_L1 = 400.0;
                angolare.angolare_L2 = 73.0;
                angolare.angolare_codice = "WHT30";
                angolare.angolare_descrizione = "angolare WHT30";
                angolare.angolare_b = 80.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 24.0;
                angolare.angolare_ancoraggi_d4 = 38.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_connettori_numero = new int[4]
                {
          18,
          18,
          30,
          30
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[3]
                {
          "chiodi LBA d4.0x60",
          "viti LBS d5.0x70",
          "viti LBSH d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 45.3;
                angolare.angolare_R1k_timber[0, 1] = 43.2;
                angolare.angolare_R1k_timber[0, 2] = 42.8;
                angolare.angolare_R1k_timber[1, 0] = 76.4;
                angolare.angolare_R1k_timber[1, 1] = 73.7;
                angolare.angolare_R1k_timber[1, 2] = 73.1;
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "EPO-FIX 8.8 - M24 x 335";
                angolare.angolare_ancoraggi_tipi[1] = "EPO-FIX 8.8 - M24 x 495";
                // First-plate distances {170, 20, 10, 20}: dist_lato_long 20, dist_lato_trasv 10
                // and a start offset of {20, 170}.
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          170.0,
          20.0,
          10.0,
          20.0
                };
                // Derived distances: {38, 80 / 2 = 40, 73 − 38 = 35, 40}. The anchor gets dbordo_X
                // 40 and dbordo_Y 38. The hole pattern gets dist_lato_trasv min(40, 40) = 40 and
                // dist_lato_long min(38, 35) = 35.
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          38.0,
          angolare.angolare_b / 2.0,
          angolare.angolare_L2 - 38.0,
          angolare.angolare_b / 2.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.s = 3.0;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                // Six transverse rows of d = 5 holes with the same 40 by 10 pitches as the smaller
                // sizes.
                foratura.numero_file_trasv = 6;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                double[] dist_i3 = new double[2]
                {
          angolare.angolare_fori_dist_L1[1],
          angolare.angolare_fori_dist_L1[0]
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i3, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                // Larger single hole, d = 29, placed at Pin {80 / 2, 38} = {40, 38}.
                foratura.d = 29.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 480. The layout mirrors the previous size with 39 as
            // the first L2 distance, so fori_dist_L2 becomes {39, 40, 74 − 39 = 35, 40} and the
            // hole sits at {40, 39}.
            if (tipo == "WHT40")
            {
                angolare.angolare_L1 = 480.0;
                angolare.angolare_L2 = 74.0;
                angolare.angolare_codice = "WHT40";
                angolare.angolare_descrizione = "angolare WHT40";
                angolare.angolare_b = 80.0;
                angolare.angolare_s = 4.0;
                angolare.angolare_ancoraggi_d = 24.0;
                angolare.angolare_ancoraggi_d4 = 39.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_connettori_numero = new int[4]
                {
          24,
          24,
          40,
          40
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[3]
                {
          "chiodi LBA d4.0x60",
          "viti LBS d5.0x70",
          "viti LBSH d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 59.4;
                angolare.angolare_R1k_timber[0, 1] = 55.9;
                angolare.angolare_R1k_timber[0, 2] = 55.4;
                angolare.angolare_R1k_timber[1, 0] = 101.9;
                angolare.angolare_R1k_timber[1, 1] = 96.5;
                angolare.angolare_R1k_timber[1, 2] = 95.8;
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "EPO-FIX 8.8 - M24 x 335";
                angolare.angolare_ancoraggi_tipi[1] = "EPO-FIX 8.8 - M24 x 495";
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          170.0,
          20.0,
          10.0,
          20.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          39.0,
          angolare.angolare_b / 2.0,
          angolare.angolare_L2 - 39.0,
          angolare.angolare_b / 2.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                // piastra.s is taken from angolare_s, which is 4.0 in this branch, rather than
                // from a literal.
                piastra.s = angolare.angolare_s;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                // Eight transverse rows; the start offset is again {20, 170}.
                foratura.numero_file_trasv = 8;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                double[] dist_i4 = new double[2]
                {
          angolare.angolare_fori_dist_L1[1],
          angolare.angolare_fori_dist_L1[0]
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i4, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 29.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 600 and s = 5. fori_dist_L2 = {40, 40, 75 − 40 = 35,
            // 40}, so both anchor edge distances are 40 and the hole is at {40, 40}. The grid has
            // 11 transverse rows.
            if (tipo == "WHT55")
            {
                angolare.angolare_L1 = 600.0;
                angolare.angolare_L2 = 75.0;
                angolare.angolare_codice = "WHT55";
                angolare.angolare_descrizione = "angolare WHT55";
                angolare.angolare_b = 80.0;
                angolare.angolare_s = 5.0;
                angolare.angolare_ancoraggi_d = 24.0;
                angolare.angolare_ancoraggi_d4 = 40.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_connettori_numero = new int[4]
                {
          33,
          33,
          55,
          55
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[3]
                {
          "chiodi LBA d4.0x60",
          "viti LBS d5.0x70",
          "viti LBSH d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 89.4;
                angolare.angolare_R1k_timber[0, 1] = 78.7;
                angolare.angolare_R1k_timber[0, 2] = 78.1;
                angolare.angolare_R1k_timber[1, 0] = 141.5;
                angolare.angolare_R1k_timber[1, 1] = 132.1;
                angolare.angolare_R1k_timber[1, 2] = 131.0;
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "EPO-FIX 8.8 - M24 x 330";
                angolare.angolare_ancoraggi_tipi[1] = "EPO-FIX 8.8 - M24 x 495";
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          170.0,
          20.0,
          10.0,
          20.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          40.0,
          angolare.angolare_b / 2.0,
          angolare.angolare_L2 - 40.0,
          angolare.angolare_b / 2.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.s = angolare.angolare_s;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 11;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                double[] dist_i5 = new double[2]
                {
          angolare.angolare_fori_dist_L1[1],
          angolare.angolare_fori_dist_L1[0]
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i5, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 29.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Called for every tipo, not only the prefixed ones, with iXlam already reduced to 0
            // or 2, the block's current angolare_gap and the washer flag. It sees the fields
            // written by the prefix defaults and the five sized branches above. It runs before
            // every branch below, and those branches can overwrite any field they assign.
            WHT_imposta_resistenze(ref angolare, tipo, iXlam, angolare.angolare_gap, iwasher);
            // Branch for the size with L1 = 340. It writes dimensions and a few tables but builds
            // no clPiastra, so the plate list stays empty. angolare_tipo and angolare_produttore
            // come from the prefix defaults. angolare_connettori, R1k_timber and Ancoraggio are
            // not assigned here.
            if (tipo == "WHT340")
            {
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "WHT340";
                angolare.angolare_descrizione = "angolare WHT340";
                angolare.angolare_L1 = 340.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          22.0,
          31.4
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                // Counts with zeros at positions 1 and 3. They are kept as written, because only
                // arrays shorter than four are rewritten at the end.
                angolare.angolare_connettori_numero = new int[4]
                {
          14,
          0,
          20,
          0
                };
            }
            // Branch for the size with L1 = 440, the first of four sizes with four connector
            // options, so R1k_timber gets four columns. It builds the same two-plate layout as the
            // sized branches above, but fills the shared dist_i array for the grid offset.
            if (tipo == "WHT440")
            {
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "WHT440";
                angolare.angolare_descrizione = "angolare WHT440";
                angolare.angolare_L1 = 440.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          31.4,
          47.1
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          20,
          20,
          30,
          30
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[4]
                {
          "chiodi LBA d4.0x40",
          "chiodi LBA d4.0x60",
          "viti LBS d5.0x40",
          "viti LBS d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                // With four connectors, indices 0 to 3 are kept; anything higher is reset to 0.
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 31.4;
                angolare.angolare_R1k_timber[0, 1] = 38.6;
                angolare.angolare_R1k_timber[0, 2] = 31.4;
                angolare.angolare_R1k_timber[0, 3] = 38.6;
                angolare.angolare_R1k_timber[1, 0] = 47.1;
                angolare.angolare_R1k_timber[1, 1] = 57.9;
                angolare.angolare_R1k_timber[1, 2] = 47.1;
                angolare.angolare_R1k_timber[1, 3] = 57.9;
                // This pair is the later of the two assignments to angolare_Rk_acciaio in this
                // branch, so it is the value the branch leaves.
                angolare.angolare_Rk_acciaio = new double[2]
                {
          63.4,
          63.4
                };
                // The anchor-type list and Rk_cls both have two entries here, so an index valid
                // for one is valid for the other.
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "HYB-FIX 8.8 - M16 x 330";
                angolare.angolare_ancoraggi_tipi[1] = "HYB-FIX 8.8 - M16 x 245";
                angolare.angolare_Rk_cls = new double[2]
                {
          32.8,
          24.3
                };
                // fori_dist_L1 = {210, 10, 10, 10}, giving a start offset of {10, 210} and edge
                // distances of 10 both ways.
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          210.0,
          10.0,
          10.0,
          10.0
                };
                // L2 distances {37, 30, 26, 30}. The anchor gets dbordo_X 30 and dbordo_Y 37. The
                // hole pattern gets min(30, 30) = 30 across and min(37, 26) = 26 along, and the
                // hole itself sits at {30, 37}.
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          37.0,
          30.0,
          26.0,
          30.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 6;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                // Both elements of the shared offset are rewritten before the call, so its content
                // depends only on this branch's fori_dist_L1.
                dist_i[0] = angolare.angolare_fori_dist_L1[1];
                dist_i[1] = angolare.angolare_fori_dist_L1[0];
                foratura_calcola_fori(foratura, 10000.0, dist_i, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 22.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 540. It has the same structure as the previous size
            // with nine transverse rows and a start offset of {10, 190}.
            if (tipo == "WHT540")
            {
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "WHT540";
                angolare.angolare_descrizione = "angolare WHT540";
                angolare.angolare_L1 = 540.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          40.8,
          65.9
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          29,
          29,
          45,
          45
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[4]
                {
          "chiodi LBA d4.0x40",
           "chiodi LBA d4.0x60",
          "viti LBS d5.0x40",
          "viti LBS d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 45.5;
                angolare.angolare_R1k_timber[0, 1] = 56.0;
                angolare.angolare_R1k_timber[0, 2] = 45.5;
                angolare.angolare_R1k_timber[0, 3] = 56.0;
                angolare.angolare_R1k_timber[1, 0] = 70.7;
                angolare.angolare_R1k_timber[1, 1] = 86.9;
                angolare.angolare_R1k_timber[1, 2] = 70.7;
                angolare.angolare_R1k_timber[1, 3] = 86.9;
                angolare.angolare_Rk_acciaio = new double[2]
                {
          63.4,
          63.4
                };
                // Four anchor types and four Rk_cls values, so indices 0 to 3 address both arrays.
                angolare.angolare_ancoraggi_tipi = new string[4];
                angolare.angolare_ancoraggi_tipi[0] = "HYB-FIX 8.8 - M16 x 330";
                angolare.angolare_ancoraggi_tipi[1] = "HYB-FIX 8.8 - M16 x 245";
                angolare.angolare_ancoraggi_tipi[2] = "HYB-FIX 8.8 - M20 x 495";
                angolare.angolare_ancoraggi_tipi[3] = "HYB-FIX 8.8 - M20 x 330";
                angolare.angolare_Rk_cls = new double[4]
                {
          32.8,
          23.5,
          55.3,
          38.7
                };
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          190.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          37.0,
          30.0,
          26.0,
          30.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 9;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                dist_i[0] = angolare.angolare_fori_dist_L1[1];
                dist_i[1] = angolare.angolare_fori_dist_L1[0];
                foratura_calcola_fori(foratura, 10000.0, dist_i, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 22.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 620 and b = 80. It does not write angolare_produttore
            // or angolare_tipo and relies on the prefix defaults for them. The grid has 11
            // transverse rows, and fori_dist_L1 = {190, 20, 10, 20} gives a start offset of {20,
            // 190}.
            if (tipo == "WHT620")
            {
                angolare.angolare_ancoraggi_d = 20.0;
                angolare.angolare_ancoraggi_d4 = 38.0;
                angolare.angolare_b = 80.0;
                angolare.angolare_codice = "WHT620";
                angolare.angolare_descrizione = "angolare WHT620";
                angolare.angolare_L1 = 620.0;
                angolare.angolare_L2 = 83.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          55.0,
          86.4
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          35,
          35,
          55,
          55
                };
                angolare.angolare_connettori = new string[4]
                {
          "chiodi LBA d4.0x40",
           "chiodi LBA d4.0x60",
          "viti LBS d5.0x40",
          "viti LBS d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 55.0;
                angolare.angolare_R1k_timber[0, 1] = 67.6;
                angolare.angolare_R1k_timber[0, 2] = 55.0;
                angolare.angolare_R1k_timber[0, 3] = 67.6;
                angolare.angolare_R1k_timber[1, 0] = 86.4;
                angolare.angolare_R1k_timber[1, 1] = 106.2;
                angolare.angolare_R1k_timber[1, 2] = 86.4;
                angolare.angolare_R1k_timber[1, 3] = 106.2;
                angolare.angolare_Rk_acciaio = new double[2]
                {
          85.2,
          85.2
                };
                // Four anchor types in two diameters, again paired in length with the four Rk_cls
                // values that follow.
                angolare.angolare_ancoraggi_tipi = new string[4];
                angolare.angolare_ancoraggi_tipi[0] = "HYB-FIX 8.8 - M20 x 495";
                angolare.angolare_ancoraggi_tipi[1] = "HYB-FIX 8.8 - M20 x 330";
                angolare.angolare_ancoraggi_tipi[2] = "HYB-FIX 8.8 - M24 x 495";
                angolare.angolare_ancoraggi_tipi[3] = "HYB-FIX 8.8 - M24 x 330";
                angolare.angolare_Rk_cls = new double[4]
                {
          55.3,
          37.3,
          64.2,
          31.2
                };
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          190.0,
          20.0,
          10.0,
          20.0
                };
                // L2 distances {40, 40, 43, 40}. The anchor sits 40 from both edges. The hole
                // pattern gets min(40, 40) = 40 and min(40, 43) = 40, and the single d = 26 hole
                // is at {80 / 2, 40} = {40, 40}.
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          40.0,
          40.0,
          43.0,
          40.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 11;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                dist_i[0] = angolare.angolare_fori_dist_L1[1];
                dist_i[1] = angolare.angolare_fori_dist_L1[0];
                foratura_calcola_fori(foratura, 10000.0, dist_i, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 26.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // Branch for the size with L1 = 740 and b = 130, the widest plate of this group, with
            // 15 transverse rows. It is the only branch in the method that range-checks
            // angolare_ancoraggi_tipo.
            if (tipo == "WHT740")
            {
                angolare.angolare_ancoraggi_d = 27.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 130.0;
                angolare.angolare_codice = "WHT740";
                angolare.angolare_descrizione = "angolare WHT740";
                angolare.angolare_L1 = 740.0;
                angolare.angolare_L2 = 83.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          70.7,
          117.8
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          45,
          45,
          75,
          75
                };
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHT";
                angolare.angolare_connettori = new string[4]
                {
          "chiodi LBA d4.0x40",
          "chiodi LBA d4.0x60",
          "viti LBS d5.0x40",
          "viti LBS d5.0x50"
                };
                angolare.angolare_R1k_timber = new double[2, angolare.angolare_connettori.Length];
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.angolare_R1k_timber[0, 0] = 70.7;
                angolare.angolare_R1k_timber[0, 1] = 86.9;
                angolare.angolare_R1k_timber[0, 2] = 70.7;
                angolare.angolare_R1k_timber[0, 3] = 86.9;
                angolare.angolare_R1k_timber[1, 0] = 117.8;
                angolare.angolare_R1k_timber[1, 1] = 144.8;
                angolare.angolare_R1k_timber[1, 2] = 117.8;
                angolare.angolare_R1k_timber[1, 3] = 144.8;
                angolare.angolare_Rk_acciaio = new double[2]
                {
          158.6,
          158.6
                };
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "HYB-FIX 8.8 - M27 x 495";
                angolare.angolare_ancoraggi_tipi[1] = "HYB-FIX 8.8 - M27 x 330";
                angolare.angolare_Rk_cls = new double[2]
                {
          153.3,
          100.9
                };
                // An anchor-type index left from a four-entry list, such as 2 or 3, would point
                // past these two entries, so it is reset to 0.
                if (angolare.angolare_ancoraggi_tipo >= angolare.angolare_ancoraggi_tipi.Length)
                    angolare.angolare_ancoraggi_tipo = 0;
                // Start offset {45, 150}; dist_lato_long is 45 and dist_lato_trasv is 10.
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          150.0,
          45.0,
          10.0,
          45.0
                };
                // L2 distances {41, 65, 39, 65}. The anchor gets dbordo_X 65 (= b / 2) and
                // dbordo_Y 41. The hole pattern gets min(65, 65) = 65 and min(41, 39) = 39, and
                // the d = 29 hole is at {130 / 2, 41} = {65, 41}.
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          41.0,
          65.0,
          39.0,
          65.0
                };
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = angolare.angolare_fori_dist_L2[1];
                angolare.Ancoraggio.tirafondi_dbordo_Y = angolare.angolare_fori_dist_L2[0];
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                piastra.tag = "angolare-1";
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 15;
                foratura.sfalsamento_file = 2;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = angolare.angolare_fori_dist_L1[2];
                foratura.dist_lato_long = angolare.angolare_fori_dist_L1[1];
                dist_i[0] = angolare.angolare_fori_dist_L1[1];
                dist_i[1] = angolare.angolare_fori_dist_L1[0];
                foratura_calcola_fori(foratura, 10000.0, dist_i, Math.PI / 2.0, 0.0, 0.0, 0.0);
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L2;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 2;
                piastra.tag = "angolare-2";
                foratura = new clForatura();
                foratura.d = 29.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.passo_long = 40.0;
                foratura.passo_trasv = angolare.angolare_fori_dist_L2[1];
                piastra.Forature.Add(foratura);
                foratura.dist_lato_trasv = Math.Min(angolare.angolare_fori_dist_L2[1], angolare.angolare_fori_dist_L2[3]);
                foratura.dist_lato_long = Math.Min(angolare.angolare_fori_dist_L2[0], angolare.angolare_fori_dist_L2[2]);
                clForo clForo = new clForo();
                clForo.d = foratura.d;
                clForo.Pin = new double[2]
                {
          piastra.b / 2.0,
          angolare.angolare_fori_dist_L2[0]
                };
                foratura.Fori.Add(clForo);
            }
            // First of four consecutive branches whose tipo lacks the shared prefix. Each sets
            // angolare.tipo itself, builds no clPiastra and resets angolare_connettore to 0
            // unconditionally, so any connector chosen before the call is dropped. Their four
            // connector strings let indices 0 to 3 pass the final clamp.
            if (tipo == "199HD340")
            {
                angolare.tipo = "HD";
                angolare.angolare_acciaio = "S250-GD (Z.C.)";
                angolare.angolare_tipo = "199HD";
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "199HD340";
                angolare.angolare_descrizione = "199HD340 -Soltech";
                angolare.angolare_L1 = 340.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_connettore = 0;
                angolare.angolare_connettori = new string[4]
                {
          "chiodi Anker d4x40",
          "chiodi Anker d4x60",
          "chiodi Anker d5x40",
          "chiodi Anker d6x50"
                };
                angolare.angolare_R1k_tot = new double[2]
                {
          31.4,
          31.4
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          35.0,
          35.0
                };
                // angolare_ancoraggio_ktpar is written only by these four branches and the generic
                // holdown branch below; every other tipo leaves it as the block held it.
                angolare.angolare_ancoraggio_ktpar = 3.79;
                angolare.angolare_connettori_numero = new int[4]
                {
          20,
          0,
          20,
          0
                };
                angolare.angolare_produttore = "Soltech";
                angolare.angolare_eta = "";
                // angolare_descrizione and angolare_codice are each written twice in this branch,
                // and the later assignments are the ones the block keeps.
                angolare.angolare_descrizione = "angolare HD 340";
                angolare.angolare_codice = "199HD340";
            }
            // Same layout as the previous branch with L1 = 440, a larger resistance pair and 30
            // connectors at positions 0 and 2.
            if (tipo == "199HD440")
            {
                angolare.tipo = "HD";
                angolare.angolare_acciaio = "S250-GD (Z.C.)";
                angolare.angolare_tipo = "199HD";
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "199HD440";
                angolare.angolare_descrizione = "199HD440 -Soltech";
                angolare.angolare_L1 = 440.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_connettore = 0;
                angolare.angolare_connettori = new string[4]
                {
          "chiodi Anker d4x40",
          "chiodi Anker d4x60",
          "chiodi Anker d5x40",
          "chiodi Anker d6x50"
                };
                angolare.angolare_R1k_tot = new double[2]
                {
          47.1,
          47.1
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          45.0,
          45.0
                };
                angolare.angolare_ancoraggio_ktpar = 3.79;
                angolare.angolare_connettori_numero = new int[4]
                {
          30,
          0,
          30,
          0
                };
                angolare.angolare_produttore = "Soltech";
                angolare.angolare_eta = "";
                angolare.angolare_descrizione = "angolare HD 440";
                angolare.angolare_codice = "199HD440";
            }
            // Same layout with L1 = 540 and 42 connectors. This branch writes angolare_codice only
            // once, near its top.
            if (tipo == "199HD540")
            {
                angolare.tipo = "HD";
                angolare.angolare_acciaio = "S250-GD (Z.C.)";
                angolare.angolare_tipo = "199HD";
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "199HD540";
                angolare.angolare_descrizione = "199HD540 -Soltech";
                angolare.angolare_L1 = 540.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_connettore = 0;
                angolare.angolare_connettori = new string[4]
                {
          "chiodi Anker d4x40",
          "chiodi Anker d4x60",
          "chiodi Anker d5x40",
          "chiodi Anker d6x50"
                };
                angolare.angolare_R1k_tot = new double[2]
                {
          70.7,
          70.7
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          45.0,
          45.0
                };
                angolare.angolare_ancoraggio_ktpar = 3.79;
                angolare.angolare_connettori_numero = new int[4]
                {
          42,
          0,
          42,
          0
                };
                angolare.angolare_produttore = "Soltech";
                angolare.angolare_eta = "";
                angolare.angolare_descrizione = "angolare HD 540";
            }
            // Larger variant: anchor diameter 20, b = 80, L2 = 83, and the lowest ktpar of the
            // four (2.63).
            if (tipo == "199HD620")
            {
                angolare.tipo = "HD";
                angolare.angolare_acciaio = "S250-GD (Z.C.)";
                angolare.angolare_tipo = "199HD";
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 20.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 80.0;
                angolare.angolare_codice = "199HD620";
                angolare.angolare_descrizione = "199HD620 -Soltech";
                angolare.angolare_L1 = 620.0;
                angolare.angolare_L2 = 83.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_connettore = 0;
                angolare.angolare_connettori = new string[4]
                {
          "chiodi Anker d4x40",
          "chiodi Anker d4x60",
          "chiodi Anker d5x40",
          "chiodi Anker d6x50"
                };
                angolare.angolare_R1k_tot = new double[2]
                {
          86.4,
          86.4
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          60.0,
          60.0
                };
                angolare.angolare_ancoraggio_ktpar = 2.63;
                angolare.angolare_connettori_numero = new int[4]
                {
          52,
          0,
          52,
          0
                };
                angolare.angolare_produttore = "Soltech";
                angolare.angolare_eta = "";
                angolare.angolare_descrizione = "angolare HD 620";
            }
            // This tipo lacks the shared prefix, so none of the prefix defaults apply. The branch
            // writes neither angolare_connettori, angolare_tipo nor angolare_produttore, and it
            // does not touch Ancoraggio.
            if (tipo == "WZU482 strong")
            {
                angolare.tipo = "HD";
                angolare.angolare_ancoraggi_d = 22.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "WZU482 strong";
                angolare.angolare_descrizione = "WZU482 strong";
                angolare.angolare_L1 = 480.0;
                angolare.angolare_L2 = 123.0;
                angolare.angolare_s = 2.5;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2]
                {
          22.0,
          31.4
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          21.7,
          21.7
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          20,
          0,
          20,
          0
                };
            }
            // Generic holdown entry. Every resistance pair is zero, all four counts are zero and
            // ktpar is 1.0. angolare_descrizione and angolare_codice are each written twice,
            // ending with the second value.
            if (tipo == "HDgen")
            {
                angolare.tipo = "HD";
                angolare.angolare_tipo = "HDgen";
                angolare.angolare_s = 3.0;
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 34.0;
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "gen";
                angolare.angolare_descrizione = "Holdown generico";
                angolare.angolare_L1 = 340.0;
                angolare.angolare_L2 = 63.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_connettori = new string[1]
                {
          "chiodi Anker d4x40"
                };
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_Rk_acciaio = new double[2];
                angolare.angolare_ancoraggio_ktpar = 1.0;
                angolare.angolare_connettori_numero = new int[4]
                {
          0,
          0,
          0,
          0
                };
                angolare.angolare_produttore = "";
                angolare.angolare_eta = "";
                angolare.angolare_descrizione = "angolare utente";
                angolare.angolare_codice = "";
            }
            // Branch that sets angolare.tipo to "angolare" and restores angolare_disposizione from
            // the entry value. It sets two anchors and writes Ancoraggio.tirafondo.numero = 4
            // unconditionally, while the branches below change that field only when it is 0. No
            // clPiastra is built here.
            if (tipo == "WBR100")
            {
                angolare.tipo = "angolare";
                angolare.angolare_ancoraggi_d = 10.0;
                angolare.angolare_ancoraggi_d4 = 30.0;
                angolare.angolare_b = 90.0;
                angolare.angolare_codice = "WBR100";
                angolare.angolare_descrizione = "angolare WBR100";
                angolare.angolare_L1 = 100.0;
                angolare.angolare_L2 = 100.0;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          6.07,
          8.94
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          6,
          0,
          14,
          0
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4x60",
          "viti speciali d5x60"
                };
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                angolare.Ancoraggio.tirafondo.numero = 4;
            }
            // Overrides the prefix defaults: angolare.tipo becomes "piastra_trazione", and
            // angolare_tipo is written twice, ending as "piastra_trazione". One clPiastra is built
            // with two hole patterns: a staggered grid laid out by foratura_calcola_fori and one d
            // = 17 hole added directly.
            if (tipo == "WHTPLATE440")
            {
                angolare.tipo = "piastra_trazione";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 17.0;
                angolare.angolare_ancoraggi_d4 = 50.0;
                angolare.angolare_ancoraggi_numero = 1;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHTPLATE";
                angolare.angolare_b = 60.0;
                angolare.angolare_codice = "WHTPLATE440";
                angolare.angolare_descrizione = "WHT PLATE C 440";
                angolare.angolare_L1 = 440.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2]
                {
          35.0,
          35.0
                };
                angolare.angolare_R2k_tot = new double[2];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          34.8,
          34.8
                };
                angolare.angolare_tipo = "piastra_trazione";
                angolare.angolare_Rk_cls = new double[2]
                {
          16.0,
          16.0
                };
                angolare.angolare = 0;
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x60"
                };
                // Four equal counts, so the padding at the end leaves them as they are.
                angolare.angolare_connettori_numero = new int[4]
                {
          18,
          18,
          18,
          18
                };
                // Both connector strings here allow indices 0 and 1; a larger index is reset to 0.
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_numero = 1;
                angolare.angolare_ancoraggi_numero = 1;
                // Only a count of 0 gets the default 4; a nonzero count from the incoming block is
                // kept.
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 4;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          130.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          130.0,
          30.0,
          50.0,
          30.0
                };
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "HYB-FIX 8.8 - M16 x 130";
                angolare.angolare_ancoraggi_tipi[1] = "HYB-FIX 8.8 - M16 x 195";
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                // One anchor, 30 from the X edge and 50 from the Y edge. These match the d = 17
                // hole placed below at {30, 50}.
                angolare.Ancoraggio.tirafondi_dbordo_X = 30.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 50.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 1;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                // The chained assignment writes 16.0 to both tirafondo.d and angolare_ancoraggi_d,
                // replacing the 17.0 written at the top of the branch. The lower hole pattern
                // below keeps d = 17.
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 16.0;
                angolare.Ancoraggio.tirafondo.ancorante_cmin = 130.0;
                angolare.Ancoraggio.tirafondo.Hmin_cls = 150.0;
                // Each of the four parameters is added only when no parameter with its tag exists,
                // so repeated calls add no duplicates and values already in Parametri, such as an
                // edited cx_min, are left unchanged. Each new one takes its num from
                // get_num_new_parametro after the previous one has been added to the list.
                clParametro p4 = func_Find_parametro("cx_min", ref angolare.Parametri);
                if (p4 == null)
                {
                    p4 = new clParametro();
                    p4.tag = "cx_min";
                    p4.descrizione = "distanza minima ancoraggio dal bordo";
                    p4.pg = 0;
                    p4.value = "130";
                    p4.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p4);
                }
                clParametro p5 = func_Find_parametro("cx_max", ref angolare.Parametri);
                if (p5 == null)
                {
                    p5 = new clParametro();
                    p5.tag = "cx_max";
                    p5.descrizione = "distanza massima ancoraggio dal bordo";
                    p5.pg = 0;
                    p5.value = "200";
                    p5.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p5);
                }
                clParametro p6 = func_Find_parametro("h_min", ref angolare.Parametri);
                if (p6 == null)
                {
                    p6 = new clParametro();
                    p6.tag = "h_min";
                    p6.descrizione = "larghezza minima fondazione";
                    p6.pg = 0;
                    p6.value = "150";
                    p6.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p6);
                }
                clParametro p7 = func_Find_parametro("h_min_R1d_sism", ref angolare.Parametri);
                if (p7 == null)
                {
                    p7 = new clParametro();
                    p7.tag = "h_min_R1d_sism";
                    p7.descrizione = "larghezza minima fondazione";
                    p7.pg = 0;
                    // The value is stored as a string and not parsed by this method.
                    p7.value = "150-12.9|200-16";
                    p7.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p7);
                }
                // The single plate takes b = 60 and h = 440 from the fields written above.
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 4;
                foratura.sfalsamento_file = 1;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                // b_libero = 60 − (5 − 1) × 10 = 20, so dist_lato_long = 10 leaves equal margins
                // on both sides of the five rows across b.
                b_libero = piastra.b - (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_trasv = 10.0;
                foratura.dist_lato_long = b_libero / 2.0;
                // y = (4 − 1) × 40 = 120, so the offset's second element is 440 − 10 − 120 = 310.
                // Start plus span ends at 430, 10 short of h.
                y = (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                double[] dist_i6 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv - y
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i6, Math.PI / 2.0, 0.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 17.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.numero = 2;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 50.0;
                foratura.passo_trasv = 50.0;
                piastra.Forature.Add(foratura);
                // b_libero = 60 − (1 − 1) × 50 = 60, so the single hole sits at 30, halfway along
                // b, and 50 along h. It is added as a clForo without calling
                // foratura_calcola_fori.
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 50.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i7 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                clForo clForo = new clForo();
                clForo.Pin = new double[2] { dist_i7[0], dist_i7[1] };
                clForo.d = foratura.d;
                foratura.Fori.Add(clForo);
            }
            // Wider variant (b = 140, L1 = 540) with two anchors along X and
            // angolare_ancoraggi_numero = 2.
            if (tipo == "WHTPLATE540")
            {
                angolare.tipo = "piastra_trazione";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 17.0;
                angolare.angolare_ancoraggi_d4 = 50.0;
                angolare.angolare_ancoraggi_numero = 2;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "WHTPLATE";
                angolare.angolare_b = 140.0;
                angolare.angolare_codice = "WHTPLATE540";
                angolare.angolare_descrizione = "WHT PLATE C 540";
                angolare.angolare_L1 = 540.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2]
                {
          50.0,
          50.0
                };
                angolare.angolare_R2k_tot = new double[2];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          70.6,
          70.6
                };
                angolare.angolare_tipo = "piastra_trazione";
                angolare.angolare_Rk_cls = new double[2]
                {
          26.6,
          26.6
                };
                angolare.angolare = 0;
                // Requires the incoming connettori_numero to have at least three entries. Element
                // 0 is copied into position 2, then its decimal text is searched as a substring of
                // "10-15-20-25-30". So 20 or 30 pass, but 0, 1, 2 and 5 pass too ("5" occurs
                // inside "15"), while 12 or 40 fail and trigger the replacement.
                angolare.angolare_connettori_numero[2] = angolare.angolare_connettori_numero[0];
                string str = "10-15-20-25-30";
                if (!str.Contains(angolare.angolare_connettori_numero[0].ToString()))
                    angolare.angolare_connettori_numero = new int[4]
                    {
            50,
            0,
            30,
            0
                    };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x60"
                };
                // These counts are assigned unconditionally after the check above. They are what
                // the block keeps, since the tail only rewrites arrays shorter than four.
                angolare.angolare_connettori_numero = new int[4]
                {
          30,
          30,
          50,
          50
                };
                // Two connector strings, so only indices 0 and 1 survive.
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 4;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          130.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          130.0,
          30.0,
          50.0,
          30.0
                };
                angolare.angolare_ancoraggi_tipi = new string[2];
                angolare.angolare_ancoraggi_tipi[0] = "HYB-FIX 8.8 - M16 x 130";
                angolare.angolare_ancoraggi_tipi[1] = "HYB-FIX 8.8 - M16 x 195";
                // Two anchors along X with pitch 80, 30 from the X edge and 50 from the Y edge: 30
                // + 80 + 30 = 140 equals b.
                angolare.Ancoraggio.tirafondi_passo_X = 80.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 30.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 50.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                // The chained assignment again writes 16.0 over the 17.0 set at the top of the
                // branch.
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 16.0;
                // ancorante_cmin is 260 here, twice the 130 of the narrower variant; Hmin_cls
                // stays 150.
                angolare.Ancoraggio.tirafondo.ancorante_cmin = 260.0;
                angolare.Ancoraggio.tirafondo.Hmin_cls = 150.0;
                // Only three parameters are seeded here. h_min_R1d_sism, which the narrower
                // variant adds, is not added by this branch.
                clParametro p8 = func_Find_parametro("cx_min", ref angolare.Parametri);
                if (p8 == null)
                {
                    p8 = new clParametro();
                    p8.tag = "cx_min";
                    p8.descrizione = "distanza minima ancoraggio dal bordo";
                    p8.pg = 0;
                    p8.value = "130";
                    p8.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p8);
                }
                clParametro p9 = func_Find_parametro("cx_max", ref angolare.Parametri);
                if (p9 == null)
                {
                    p9 = new clParametro();
                    p9.tag = "cx_max";
                    p9.descrizione = "distanza massima ancoraggio dal bordo";
                    p9.pg = 0;
                    p9.value = "200";
                    p9.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p9);
                }
                clParametro p10 = func_Find_parametro("h_min", ref angolare.Parametri);
                if (p10 == null)
                {
                    p10 = new clParametro();
                    p10.tag = "h_min";
                    p10.descrizione = "larghezza minima fondazione";
                    p10.pg = 0;
                    p10.value = "150";
                    p10.num = get_num_new_parametro(ref angolare.Parametri);
                    angolare.Parametri.Add(p10);
                }
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 4;
                foratura.sfalsamento_file = 1;
                foratura.file_uguali = 0;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                // b_libero = 140 − 4 × 10 = 100, so dist_lato_long = 50 and the offset becomes
                // {50, 540 − 10 − 120 = 410}.
                b_libero = piastra.b - (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_trasv = 10.0;
                foratura.dist_lato_long = b_libero / 2.0;
                y = (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                double[] dist_i8 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv - y
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i8, Math.PI / 2.0, 0.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 17.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 1;
                foratura.sfalsamento_file = 0;
                foratura.numero = 2;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 50.0;
                foratura.passo_trasv = 50.0;
                piastra.Forature.Add(foratura);
                // With one hole, b_libero = 140 − 0 = 140, so the hole is placed at {70, 50}.
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 50.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i9 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                clForo clForo = new clForo();
                clForo.Pin = new double[2] { dist_i9[0], dist_i9[1] };
                clForo.d = foratura.d;
                foratura.Fori.Add(clForo);
            }
            // Branch that sets angolare.tipo to "angolare" with a zero R1k_tot and two anchors
            // along X. It builds no clPiastra and restores angolare_disposizione from the entry
            // value.
            if (tipo == "TCF200")
            {
                angolare.tipo = "angolare";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_ancoraggi_d4 = 25.0;
                angolare.angolare_ancoraggi_numero = 2;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "TITAN";
                angolare.angolare_b = 200.0;
                angolare.angolare_codice = "TCF200";
                angolare.angolare_descrizione = "TITAN F-TCF 200";
                angolare.angolare_L1 = 71.0;
                angolare.angolare_L2 = 103.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          35.5,
          35.5
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                // Same substring test as the wider plate variant, with {30, 0, 30, 0} as the
                // replacement, and nothing later in this branch reassigns the counts. Example:
                // incoming {25, 0, 0, 0} becomes {25, 0, 25, 0}, while {12, 0, 0, 0} becomes {30,
                // 0, 30, 0}.
                angolare.angolare_connettori_numero[2] = angolare.angolare_connettori_numero[0];
                string str = "10-15-20-25-30";
                if (!str.Contains(angolare.angolare_connettori_numero[0].ToString()))
                    angolare.angolare_connettori_numero = new int[4]
                    {
            30,
            0,
            30,
            0
                    };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x50"
                };
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                // A nonzero anchor count on entry is kept; 0 becomes 4.
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 4;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          26.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          39.5,
          25.0,
          31.5,
          25.0
                };
                // 25 + 150 + 25 = 200 equals b. dbordo_Y and passo_Y are both 31.5, with one
                // anchor in Y.
                angolare.Ancoraggio.tirafondi_passo_X = 150.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 25.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 31.5;
                angolare.Ancoraggio.tirafondi_passo_Y = 31.5;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                // The chained assignment sets both tirafondo.d and angolare_ancoraggi_d to 12.0,
                // the same value written at the top.
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
            }
            // Like the previous branch but with L1 = 120, a smaller R2k pair and counts {30, 0,
            // 30, 0} assigned directly, without the substring test.
            if (tipo == "TCN200")
            {
                angolare.tipo = "angolare";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_ancoraggi_d4 = 25.0;
                angolare.angolare_ancoraggi_numero = 2;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "TITAN";
                angolare.angolare_b = 200.0;
                angolare.angolare_codice = "TCN200";
                angolare.angolare_descrizione = "TITAN N - TCN 200";
                angolare.angolare_L1 = 120.0;
                angolare.angolare_L2 = 103.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          22.1,
          22.1
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          30,
          0,
          30,
          0
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x50"
                };
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 4;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                angolare.Ancoraggio.tirafondi_passo_X = 150.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 25.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 31.5;
                angolare.Ancoraggio.tirafondi_passo_Y = 31.5;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          60.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          40.0,
          25.0,
          31.5,
          25.0
                };
            }
            // Wider variant with b = 240 and anchors 39 + 162 + 39 = 240 along X.
            if (tipo == "TCN240")
            {
                angolare.tipo = "angolare";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_ancoraggi_d4 = 39.0;
                angolare.angolare_ancoraggi_numero = 2;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "TITAN";
                angolare.angolare_b = 240.0;
                angolare.angolare_codice = "TCN240";
                angolare.angolare_descrizione = "TITAN N - TCN 240";
                angolare.angolare_L1 = 120.0;
                angolare.angolare_L2 = 123.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          30.3,
          30.3
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          36,
          0,
          36,
          0
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x50"
                };
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 4;
                angolare.Ancoraggio.tirafondi_passo_X = 162.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 39.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 41.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 41.0;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                // The chained assignment writes 12.0 to both fields, replacing the 16.0 given to
                // angolare_ancoraggi_d at the top of this branch.
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          60.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          41.0,
          39.0,
          41.0,
          39.0
                };
            }
            // Branch without anchors: legno_cemento 0 and every anchor count and distance 0. The
            // chained assignment further down still leaves tirafondo.d and angolare_ancoraggi_d at
            // 12.0, although angolare_ancoraggi_d is first set to 0.
            if (tipo == "TTN240")
            {
                angolare.tipo = "angolare";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_ancoraggi_d4 = 0.0;
                angolare.angolare_ancoraggi_numero = 0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.angolare_tipo = "TITAN";
                angolare.angolare_b = 240.0;
                angolare.angolare_codice = "TTN240";
                angolare.angolare_descrizione = "TITAN N - TTN 240";
                // Both descrizione and angolare_descrizione receive the same text in this branch.
                angolare.descrizione = "TITAN N - TTN 240";
                angolare.angolare_L1 = 120.0;
                angolare.angolare_L2 = 93.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          37.9,
          46.7
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          36,
          36,
          36,
          36
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x50"
                };
                angolare.Ancoraggio.tirafondi_numero = 0;
                angolare.angolare_ancoraggi_numero = 0;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                // Two connector strings, so an incoming index of 2 or more is reset to 0.
                if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                    angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 0;
                angolare.Ancoraggio.tirafondi_numero_Y = 0;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          60.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          33.0,
          10.0,
          20.0,
          10.0
                };
            }
            // This value is rewritten before the comparisons below, so the branch that compares
            // against the rewritten string handles it. Only the local copy changes, since tipo is
            // a value parameter.
            if (tipo == "TCP200")
                tipo = "TCP200N";
            if (tipo == "TCP200")
            {
                tipo = "piastra_taglio";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 13.0;
                angolare.angolare_ancoraggi_d4 = 32.0;
                angolare.angolare_ancoraggi_numero = 3;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "TITAN";
                angolare.descrizione = "TITAN PLATE TCP200";
                angolare.angolare_b = 200.0;
                angolare.angolare_codice = "TCP200";
                angolare.angolare_descrizione = "TITAN PLATE TCP 200";
                angolare.angolare_L1 = 214.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          24.9,
          24.9
                };
                angolare.angolare_Rk_cls = new double[2]
                {
          13.7,
          13.7
                };
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          30,
          30,
          30,
          30
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x50"
                };
                angolare.angolare_connettore = 1;
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 75.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 25.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 32.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          50.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          50.0,
          25.0,
          32.0,
          25.0
                };
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = 200.0;
                piastra.h = 214.0;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 6;
                foratura.numero_file_trasv = 5;
                foratura.sfalsamento_file = 1;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                foratura.dist_lato_trasv = 10.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i10 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i10, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 13.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 3;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 75.0;
                foratura.passo_trasv = 75.0;
                piastra.Forature.Add(foratura);
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 32.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i11 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i11, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // Sets angolare.tipo to "piastra_taglio" and builds one 200 × 214 clPiastra with two
            // hole patterns. Both are laid out by foratura_calcola_fori with 0 and −π/2 as the
            // angle-position arguments, where the sized branches pass π/2 and 0.
            if (tipo == "TCP200N")
            {
                // The rewritten tipo "piastra_taglio" equals none of the strings tested below, so
                // this is the last branch that runs in this call.
                tipo = "piastra_taglio";
                // angolare_codice first receives the rewritten tipo and is overwritten further
                // down in this branch, ending as the literal assigned there.
                angolare.angolare_codice = tipo;
                angolare.angolare_ancoraggi_tipi = new string[2]
                {
          "HYB-FIX 8.8 - M12 x 140",
          "HYB-FIX 8.8 - M12 x 195"
                };
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 13.0;
                angolare.angolare_ancoraggi_d4 = 32.0;
                angolare.angolare_ancoraggi_numero = 3;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "TITAN";
                angolare.descrizione = "TITAN PLATE TCP 200";
                angolare.angolare_b = 200.0;
                angolare.angolare_codice = "TCP200N";
                angolare.angolare_descrizione = "TITAN PLATE TCP 200";
                angolare.angolare_L1 = 214.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                // R1k_tot, R2k_tot and Rk_cls have four entries here while Rk_acciaio has two.
                // Code that reads them for this tipo cannot assume the two-entry length used by
                // most branches.
                angolare.angolare_R1k_tot = new double[4];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          20.5,
          21.8
                };
                angolare.angolare_R2k_tot = new double[4]
                {
          27.8,
          27.0,
          55.6,
          54.1
                };
                angolare.angolare_Rk_cls = new double[4]
                {
          6.1,
          7.4,
          6.6,
          8.1
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          15,
          15,
          30,
          30
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x50"
                };
                // Forced to 1, the index of the second of the two connector strings.
                angolare.angolare_connettore = 1;
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                // angolare_piastra_ey and angolare_piastra_cx_min are written only by this branch
                // and the 300-wide branch below.
                angolare.angolare_piastra_ey = new double[2]
                {
          147.0,
          162.0
                };
                angolare.angolare_piastra_cx_min = 90.0;
                // Two anchors with pitch 150 and dbordo_X 25: 25 + 150 + 25 = 200 equals the
                // plate's b; dbordo_Y is 32.
                angolare.Ancoraggio.tirafondi_passo_X = 150.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 25.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 32.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          50.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          50.0,
          25.0,
          32.0,
          25.0
                };
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = 200.0;
                piastra.h = 214.0;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 6;
                foratura.numero_file_trasv = 5;
                foratura.sfalsamento_file = 1;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 40.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                // b_libero = 200 − (5 − 0.5) × 40 = 20, so dist_lato_long = 10 and the offset is
                // {10, 214 − 10 = 204}. This formula uses rows − 0.5 where the sized branches use
                // rows − 1.
                b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                foratura.dist_lato_trasv = 10.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i12 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i12, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 13.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 3;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 75.0;
                foratura.passo_trasv = 75.0;
                piastra.Forature.Add(foratura);
                // Three d = 13 holes, 75 apart: b_libero = 200 − 2 × 75 = 50, so the start offset
                // is {25, 32}, the same 25 and 32 as tirafondi_dbordo_X and dbordo_Y above.
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 32.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i13 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i13, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // Wider plate, 300 × 240 with s = 4, with the same "piastra_taglio" rewrite and two
            // patterns laid out with −π/2.
            if (tipo == "TCP300")
            {
                tipo = "piastra_taglio";
                angolare.angolare_codice = tipo;
                angolare.angolare_ancoraggi_tipi = new string[2]
                {
          "HYB-FIX 8.8 - M16 x 195",
          "HYB-FIX 8.8 - M16 x 245"
                };
                angolare.angolare_acciaio = "acciaio al carbonio S355 con zincatura galvanica";
                angolare.angolare_ancoraggi_d = 17.0;
                angolare.angolare_ancoraggi_d4 = 30.0;
                angolare.angolare_ancoraggi_numero = 2;
                angolare.angolare_legno_cemento = 1;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "TITAN";
                angolare.descrizione = "TITAN PLATE TCP 300";
                angolare.angolare_b = 300.0;
                angolare.angolare_codice = "TCP300";
                angolare.angolare_descrizione = "TITAN PLATE TCP 300";
                angolare.angolare_L1 = 240.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 4.0;
                angolare.angolare_R1k_tot = new double[4];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          20.5,
          21.8
                };
                angolare.angolare_R2k_tot = new double[4]
                {
          27.8,
          27.0,
          55.6,
          54.1
                };
                if (iXlam == 1)
                    angolare.angolare_R2k_tot = new double[4]
                    {
            35.4,
            35.0,
            70.8,
            69.9
                    };
                angolare.angolare_Rk_cls = new double[4]
                {
          16.2,
          17.7,
          16.8,
          18.6
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          14,
          14,
          21,
          21
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti speciali d5.0x60"
                };
                angolare.angolare_connettore = 1;
                angolare.Ancoraggio.tirafondi_numero = 2;
                angolare.angolare_ancoraggi_numero = 2;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                // Pair of values specific to this tipo; together with cx_min 130 they replace
                // whatever the block held.
                angolare.angolare_piastra_ey = new double[2]
                {
          190.0,
          180.0
                };
                angolare.angolare_piastra_cx_min = 130.0;
                // Two anchors: 30 + 240 + 30 = 300 equals b.
                angolare.Ancoraggio.tirafondi_passo_X = 240.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 30.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 30.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 2;
                angolare.Ancoraggio.tirafondi_numero_Y = 1;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 16.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          50.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          50.0,
          25.0,
          32.0,
          25.0
                };
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.b = 300.0;
                piastra.h = 240.0;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 3;
                foratura.numero_file_trasv = 7;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 42.0;
                foratura.passo_trasv = 20.0;
                piastra.Forature.Add(foratura);
                // scost_fila is assigned before b_libero because the next line subtracts it: 300 −
                // (7 − 1) × 42 − 5 = 43. So dist_lato_long = 21.5 and the offset is {21.5, 240 −
                // 10 = 230}.
                foratura.scost_fila = 5.0;
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long - foratura.scost_fila;
                foratura.dist_lato_trasv = 10.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i14 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i14, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 17.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 2;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 240.0;
                foratura.passo_trasv = 240.0;
                piastra.Forature.Add(foratura);
                // Two d = 17 holes 240 apart: b_libero = 300 − 240 = 60, giving an offset of {30,
                // 30}, which matches the anchor layout 30 + 240 + 30.
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 30.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i15 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i15, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // Branch with no anchors (legno_cemento 0, every anchor count and distance 0). It
            // builds one 200 × 105 clPiastra carrying two rows of seven d = 5 holes.
            if (tipo == "TTP200")
            {
                tipo = "piastra_taglio";
                angolare.piastre.Clear();
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_ancoraggi_d4 = 0.0;
                angolare.angolare_ancoraggi_numero = 0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "TITAN";
                angolare.descrizione = "TITAN PLATE TTP200";
                angolare.angolare_b = 200.0;
                angolare.angolare_codice = "TTP200";
                angolare.angolare_descrizione = "TITAN PLATE TTP200";
                angolare.angolare_L1 = 105.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2]
                {
          7.8,
          7.8
                };
                angolare.angolare_Rk_cls = new double[2];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          7,
          7,
          7,
          7
                };
                angolare.angolare_disposizione = angolare_disposizione;
                // A single connector string, so angolare_connettore is forced to 0, its only valid
                // index.
                angolare.angolare_connettori = new string[1]
                {
          "chiodi Anker d4.0x60"
                };
                angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_numero = 0;
                angolare.angolare_ancoraggi_numero = 0;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 0;
                angolare.Ancoraggio.tirafondi_numero_Y = 0;
                // The chained assignment sets tirafondo.d and angolare_ancoraggi_d both to 0.0.
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          40.0,
          11.0,
          8.0,
          11.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          40.0,
          11.0,
          8.0,
          11.0
                };
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.tag = "angolare-1";
                piastra.b = 200.0;
                piastra.h = 105.0;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 7;
                foratura.sfalsamento_file = 1;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 28.0;
                foratura.passo_trasv = 10.0;
                piastra.Forature.Add(foratura);
                // b_libero = 200 − (7 − 0.5) × 28 = 18, so dist_lato_long = 9 and the offset is
                // {9, 105 − 8 = 97}.
                b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                foratura.dist_lato_trasv = 8.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i16 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i16, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 1;
                foratura.numero_file_trasv = 7;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 28.0;
                foratura.passo_trasv = 28.0;
                piastra.Forature.Add(foratura);
                // b_libero = 200 − (7 − 1) × 28 = 32, so dist_lato_long = 16 and the offset is
                // {16, 8}.
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 8.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i17 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i17, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // Branch with no anchors and a 300 × 200 clPiastra, with two connector options and a
            // four-entry R2k_tot.
            if (tipo == "TTP300")
            {
                tipo = "piastra_taglio";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_ancoraggi_d4 = 0.0;
                angolare.angolare_ancoraggi_numero = 0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "TITAN";
                angolare.descrizione = "TITAN PLATE TTP300";
                angolare.angolare_b = 300.0;
                angolare.angolare_codice = "TTP300";
                angolare.angolare_descrizione = "TITAN PLATE TTP300";
                angolare.angolare_L1 = 200.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[4]
                {
          15.3,
          15.1,
          28.0,
          27.7
                };
                angolare.angolare_Rk_cls = new double[2];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          14,
          14,
          42,
          42
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti LBS 5.0x60"
                };
                angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_numero = 0;
                angolare.angolare_ancoraggi_numero = 0;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 0;
                angolare.Ancoraggio.tirafondi_numero_Y = 0;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          50.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          50.0,
          25.0,
          32.0,
          25.0
                };
                piastra = new clPiastra();
                angolare.piastre.Clear();
                angolare.piastre.Add(piastra);
                piastra.tag = "angolare-1";
                piastra.b = 300.0;
                piastra.h = 200.0;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 3;
                foratura.numero_file_trasv = 14;
                foratura.sfalsamento_file = 1;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 21.0;
                foratura.passo_trasv = 25.0;
                piastra.Forature.Add(foratura);
                // b_libero = 300 − (14 − 0.5) × 21 = 16.5, so dist_lato_long = 8.25 and the offset
                // is {8.25, 200 − 8 = 192}.
                b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                foratura.dist_lato_trasv = 8.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i18 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i18, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 2;
                foratura.numero_file_trasv = 7;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 42.0;
                foratura.passo_trasv = 25.0;
                piastra.Forature.Add(foratura);
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                // dist_lato_trasv = 5 + (2 − 1) × 25 = 30, adding one transverse pitch per extra
                // longitudinal row. b_libero = 300 − 6 × 42 = 48, so the offset is {24, 30}.
                foratura.dist_lato_trasv = 5.0 + (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i19 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i19, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // Sets angolare_b = 1200, L1 = 120 and s = 1.5. The clPiastra dimensions are literals
            // (300 × 200), not angolare_b and angolare_L1, and the hole patterns repeat those of
            // the previous branch.
            if (tipo == "TTP1200")
            {
                tipo = "piastra_taglio";
                angolare.angolare_acciaio = "acciaio al carbonio DX51D con zincatura Z275";
                angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_ancoraggi_d4 = 0.0;
                angolare.angolare_ancoraggi_numero = 0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "TITAN";
                angolare.descrizione = "TITAN PLATE TTP1200";
                angolare.angolare_b = 1200.0;
                angolare.angolare_codice = "TTP1200";
                angolare.angolare_descrizione = "TITAN PLATE TTP1200";
                angolare.angolare_L1 = 120.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 1.5;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[4]
                {
          15.3,
          15.1,
          28.0,
          27.7
                };
                angolare.angolare_Rk_cls = new double[2];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          14,
          14,
          42,
          42
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti LBS 5.0x60"
                };
                angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_numero = 0;
                angolare.angolare_ancoraggi_numero = 0;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 0;
                angolare.Ancoraggio.tirafondi_numero_Y = 0;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          50.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          50.0,
          25.0,
          32.0,
          25.0
                };
                piastra = new clPiastra();
                angolare.piastre.Clear();
                angolare.piastre.Add(piastra);
                piastra.tag = "angolare-1";
                piastra.b = 300.0;
                piastra.h = 200.0;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 3;
                foratura.numero_file_trasv = 14;
                foratura.sfalsamento_file = 1;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 21.0;
                foratura.passo_trasv = 25.0;
                piastra.Forature.Add(foratura);
                // Same arithmetic as the previous branch: offset {8.25, 192}.
                b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                foratura.dist_lato_trasv = 8.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i20 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i20, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 5.0;
                foratura.numero_file_long = 2;
                foratura.numero_file_trasv = 7;
                foratura.sfalsamento_file = 0;
                foratura.numero = 1;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 42.0;
                foratura.passo_trasv = 25.0;
                piastra.Forature.Add(foratura);
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                // Again 5 + 25 = 30, with an offset of {24, 30}.
                foratura.dist_lato_trasv = 5.0 + (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i21 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i21, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // angolare_legno_cemento is read but not written in this branch, so its incoming value
            // selects both the description suffix and the lower hole pattern.
            // angolare_ancoraggi_tipi stays null from the reset at the top.
            if (tipo == "piastra_taglio_generica")
            {
                if (angolare == null)
                    angolare = new clBloccoPiastre();
                angolare.angolare_produttore = "";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "piastra_taglio";
                angolare.archivio_componenti_tipo = "piastra_taglio";
                angolare.angolare_connettore_cemento = "";
                angolare.angolare_codice = "piastra taglio generica";
                angolare.angolare_db_id = 0;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4x60",
          "viti speciali d5x60"
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          18,
          18,
          18,
          18
                };
                angolare.angolare_connettore = 1;
                angolare.angolare_L1 = 240.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_b = 200.0;
                angolare.angolare_L2 = 0.0;
                // angolare_descrizione_imposta(false) produces the base text, and a suffix is
                // appended for legno_cemento 0 or 1; any other value gets no suffix. descrizione
                // then copies the result.
                angolare.angolare_descrizione_imposta(false);
                if (angolare.angolare_legno_cemento == 0)
                    angolare.angolare_descrizione += " (legno-legno)";
                if (angolare.angolare_legno_cemento == 1)
                    angolare.angolare_descrizione += " (legno-c.a.)";
                angolare.descrizione = angolare.angolare_descrizione;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.s = angolare.angolare_s;
                piastra.numero = 1;
                piastra.b = 200.0;
                piastra.h = 240.0;
                if (angolare.angolare_legno_cemento == 0)
                {
                    foratura = new clForatura();
                    foratura.d = 5.0;
                    foratura.numero_file_long = 3;
                    foratura.numero_file_trasv = 6;
                    foratura.sfalsamento_file = 1;
                    foratura.passo_long = 25.0;
                    foratura.passo_trasv = 25.0;
                    foratura.numero = 1;
                    foratura.nome = "foratura inferiore";
                    piastra.Forature.Add(foratura);
                    // Path for legno_cemento 0: b_libero = 200 − (6 − 0.5) × 25 = 62.5, so
                    // dist_lato_long = 31.25 and the offset is {31.25, 25}, laid out with +π/2 as
                    // the fifth argument.
                    b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                    foratura.dist_lato_trasv = 25.0;
                    foratura.dist_lato_long = b_libero / 2.0;
                    double[] dist_i22 = new double[2]
                    {
            foratura.dist_lato_long,
            foratura.dist_lato_trasv
                    };
                    foratura_calcola_fori(foratura, 10000.0, dist_i22, 0.0, Math.PI / 2.0, 0.0, 0.0);
                }
                else
                {
                    foratura = new clForatura();
                    foratura.d = 17.0;
                    foratura.numero_file_long = 1;
                    foratura.numero_file_trasv = 2;
                    foratura.sfalsamento_file = 0;
                    foratura.passo_long = 160.0;
                    foratura.passo_trasv = 160.0;
                    foratura.numero = 1;
                    foratura.nome = "foratura inferiore";
                    piastra.Forature.Add(foratura);
                    // Path for any other legno_cemento: two d = 17 holes 160 apart, so b_libero =
                    // 200 − 160 = 40 and the offset is {20, 25}.
                    b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                    foratura.dist_lato_trasv = 25.0;
                    foratura.dist_lato_long = b_libero / 2.0;
                    double[] dist_i23 = new double[2]
                    {
            foratura.dist_lato_long,
            foratura.dist_lato_trasv
                    };
                    foratura_calcola_fori(foratura, 10000.0, dist_i23, 0.0, Math.PI / 2.0, 0.0, 0.0);
                }
                // The upper drilling reuses b_libero from whichever branch ran above, so its side
                // distance follows the lower drilling's centring.
                foratura = new clForatura();
                // Numbered 2 so it is told apart from the lower pattern, numbered 1, on the same
                // clPiastra.
                foratura.numero = 2;
                foratura.nome = "foratura superiore";
                piastra.Forature.Add(foratura);
                foratura.d = 5.0;
                foratura.numero_file_long = 3;
                foratura.numero_file_trasv = 6;
                foratura.sfalsamento_file = 1;
                foratura.passo_long = 25.0;
                foratura.passo_trasv = 25.0;
                y = (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_trasv = 25.0;
                foratura.dist_lato_long = b_libero / 2.0;
                // The offset is {b_libero / 2, 240 − 25 = 215}, that is {31.25, 215} or {20, 215},
                // laid out with −π/2, the opposite sign of the lower pattern's call.
                double[] dist_i24 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i24, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                // Ancoraggio.tirafondo is replaced with a fresh clTirafondo, which discards any
                // anchor data the block carried in. The other branches change d or numero on the
                // existing instance instead.
                angolare.Ancoraggio.tirafondo = new clTirafondo();
            }
            // Branch for a generic shear angle: every resistance pair and count is zero, no
            // anchors are set and no clPiastra is built.
            if (tipo == "angolare_taglio_generico")
            {
                angolare.tipo = "angolare";
                angolare.descrizione = "angolare a taglio/scorrimento";
                angolare.angolare_acciaio = "";
                angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_ancoraggi_d4 = 0.0;
                angolare.angolare_ancoraggi_numero = 0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_produttore = "";
                angolare.angolare_tipo = "generico_taglio";
                angolare.angolare_b = 200.0;
                // The (object) cast makes + a string concatenation using numero's ToString, so
                // numero 7 gives "custom-7".
                angolare.angolare_codice = "custom-" + (object)angolare.numero;
                angolare.angolare_descrizione = "angolare a taglio";
                angolare.angolare_L1 = 120.0;
                angolare.angolare_L2 = 120.0;
                angolare.angolare_s = 3.0;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[2];
                angolare.angolare_Rk_acciaio = new double[2];
                angolare.angolare_connettori_numero = new int[4]
                {
          0,
          0,
          0,
          0
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[1]
                {
          "viti speciali d5.0x60"
                };
                angolare.Ancoraggio.tirafondi_numero = 0;
                angolare.angolare_ancoraggi_numero = 0;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 0;
                angolare.Ancoraggio.tirafondi_numero_Y = 0;
                // The chained assignment sets both tirafondo.d and angolare_ancoraggi_d to 12.0,
                // over the 0.0 written at the top of the branch.
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 12.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          60.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          33.0,
          10.0,
          20.0,
          10.0
                };
                angolare.angolare_prescrizioni = "";
                angolare.angolare_produttore = "";
                angolare.angolare_eta = "";
            }
            // Sets legno_cemento to 0 before building the description, so the suffix appended is "
            // (legno-legno)". The clPiastra gets two 2 × 2 staggered d = 5 patterns.
            if (tipo == "angolare_trave_montante")
            {
                if (angolare == null)
                    angolare = new clBloccoPiastre();
                angolare.angolare_produttore = "";
                angolare.tipo = "piastra_taglio";
                angolare.angolare_tipo = "piastra_taglio";
                angolare.archivio_componenti_tipo = "piastra_taglio";
                angolare.angolare_connettore_cemento = "";
                angolare.angolare_codice = "piastra taglio generica";
                angolare.angolare_db_id = 0;
                angolare.angolare_connettori = new string[4]
                {
          "chiodi Anker d4x40",
          "viti LBS d5x25",
          "viti LBS d5x40",
          "viti LBS d5x50"
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          4,
          4,
          4,
          4
                };
                angolare.angolare_connettore = 1;
                angolare.angolare_L1 = 60.0;
                angolare.angolare_s = 2.5;
                angolare.angolare_b = 45.0;
                angolare.angolare_L2 = 60.0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_descrizione_imposta(false);
                if (angolare.angolare_legno_cemento == 0)
                    angolare.angolare_descrizione += " (legno-legno)";
                if (angolare.angolare_legno_cemento == 1)
                    angolare.angolare_descrizione += " (legno-c.a.)";
                angolare.descrizione = angolare.angolare_descrizione;
                piastra = new clPiastra();
                angolare.piastre.Add(piastra);
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.s = angolare.angolare_s;
                piastra.numero = 1;
                if (angolare.angolare_legno_cemento == 0)
                {
                    foratura = new clForatura();
                    foratura.d = 5.0;
                    foratura.numero_file_long = 2;
                    foratura.numero_file_trasv = 2;
                    foratura.sfalsamento_file = 1;
                    foratura.passo_long = 25.0;
                    foratura.passo_trasv = 25.0;
                    foratura.numero = 1;
                    foratura.nome = "foratura inferiore";
                    piastra.Forature.Add(foratura);
                    // b_libero = b − (2 − 0.5) × 25 = b − 37.5, and half of it becomes
                    // dist_lato_long. The offset is {dist_lato_long, 25}, laid out with +π/2.
                    b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                    foratura.dist_lato_trasv = 25.0;
                    foratura.dist_lato_long = b_libero / 2.0;
                    double[] dist_i25 = new double[2]
                    {
            foratura.dist_lato_long,
            foratura.dist_lato_trasv
                    };
                    foratura_calcola_fori(foratura, 10000.0, dist_i25, 0.0, Math.PI / 2.0, 0.0, 0.0);
                }
                else
                {
                    foratura = new clForatura();
                    foratura.d = 17.0;
                    foratura.numero_file_long = 1;
                    foratura.numero_file_trasv = 2;
                    foratura.sfalsamento_file = 0;
                    foratura.passo_long = 160.0;
                    foratura.passo_trasv = 160.0;
                    foratura.numero = 1;
                    foratura.nome = "foratura inferiore";
                    piastra.Forature.Add(foratura);
                    b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                    foratura.dist_lato_trasv = 25.0;
                    foratura.dist_lato_long = b_libero / 2.0;
                    double[] dist_i26 = new double[2]
                    {
            foratura.dist_lato_long,
            foratura.dist_lato_trasv
                    };
                    foratura_calcola_fori(foratura, 10000.0, dist_i26, 0.0, Math.PI / 2.0, 0.0, 0.0);
                }
                foratura = new clForatura();
                foratura.numero = 2;
                foratura.nome = "foratura superiore";
                piastra.Forature.Add(foratura);
                foratura.d = 5.0;
                foratura.numero_file_long = 2;
                foratura.numero_file_trasv = 2;
                foratura.sfalsamento_file = 1;
                foratura.passo_long = 25.0;
                foratura.passo_trasv = 25.0;
                y = (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_trasv = 25.0;
                foratura.dist_lato_long = b_libero / 2.0;
                // The upper pattern reuses b_libero from the lower one, and its offset's second
                // element is h − 25. It is laid out with −π/2.
                double[] dist_i27 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i27, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                // As in the generic shear plate, the anchor object is replaced by a new
                // clTirafondo.
                angolare.Ancoraggio.tirafondo = new clTirafondo();
            }
            // Matches every tipo that starts with this longer prefix. The text left after removing
            // the prefix is passed to func_converti_string_to_db, and the returned number picks
            // one of three size tiers.
            if (tipo.StartsWith("WHTPT"))
            {
                // Replace removes every occurrence of the prefix in tipo, not only the leading
                // one, before the rest is converted.
                double misura_WHTPT = ixraVel.clFunctionsGen.func_converti_string_to_db(tipo.Replace("WHTPT", ""));
                // The rewritten tipo matches no other comparison; it also becomes angolare_codice
                // and angolare.tipo.
                tipo = "tie-down";
                angolare.angolare_codice = tipo;
                angolare.angolare_acciaio = "acciaio al carbonio S355 con zincatura galvanica";
                angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_ancoraggi_d4 = 0.0;
                angolare.angolare_ancoraggi_numero = 0;
                angolare.angolare_legno_cemento = 0;
                angolare.angolare_produttore = "Rothoblaas";
                angolare.tipo = "tie-down";
                angolare.angolare_tipo = "WHTPT";
                // The description ends with the parsed number's ToString, so a number of 720 ends
                // the text with "720".
                angolare.descrizione = "WHT PLATE T " + misura_WHTPT.ToString();
                angolare.angolare_b = 91.0;
                angolare.angolare_L1 = 594.0;
                angolare.angolare_L2 = 0.0;
                angolare.angolare_s = 3.0;
                // Both checks run in order, so the second overrides the first for large sizes. 600
                // or less keeps b 91, L1 594 and s 3; 720 gives 118, 722 and 4; 721 or more gives
                // 145, 826 and 5.
                if (misura_WHTPT > 600.0)
                {
                    angolare.angolare_b = 118.0;
                    angolare.angolare_L1 = 722.0;
                    angolare.angolare_s = 4.0;
                }
                if (misura_WHTPT > 720.0)
                {
                    angolare.angolare_b = 145.0;
                    angolare.angolare_L1 = 826.0;
                    angolare.angolare_s = 5.0;
                }
                // Copied only after the tier is chosen, so angolare_descrizione matches
                // descrizione.
                angolare.angolare_descrizione = angolare.descrizione;
                angolare.angolare_R1k_tot = new double[2];
                angolare.angolare_R2k_tot = new double[4]
                {
          15.3,
          15.1,
          28.0,
          27.7
                };
                angolare.angolare_Rk_cls = new double[2];
                angolare.angolare_Rk_acciaio = new double[2]
                {
          42.0,
          42.0
                };
                angolare.angolare_connettori_numero = new int[4]
                {
          14,
          14,
          42,
          42
                };
                angolare.angolare_disposizione = angolare_disposizione;
                angolare.angolare_connettori = new string[2]
                {
          "chiodi Anker d4.0x60",
          "viti LBS 5.0x60"
                };
                angolare.angolare_connettore = 0;
                angolare.Ancoraggio.tirafondi_numero = 0;
                angolare.angolare_ancoraggi_numero = 0;
                if (angolare.Ancoraggio.tirafondo.numero == 0)
                    angolare.Ancoraggio.tirafondo.numero = 0;
                angolare.Ancoraggio.tirafondi_passo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_X = 0.0;
                angolare.Ancoraggio.tirafondi_dbordo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_passo_Y = 0.0;
                angolare.Ancoraggio.tirafondi_numero_X = 0;
                angolare.Ancoraggio.tirafondi_numero_Y = 0;
                angolare.Ancoraggio.tirafondo.d = angolare.angolare_ancoraggi_d = 0.0;
                angolare.angolare_fori_dist_L1 = new double[4]
                {
          50.0,
          10.0,
          10.0,
          10.0
                };
                angolare.angolare_fori_dist_L2 = new double[4]
                {
          50.0,
          25.0,
          32.0,
          25.0
                };
                piastra = new clPiastra();
                angolare.piastre.Clear();
                angolare.piastre.Add(piastra);
                piastra.tag = "angolare-1";
                // The plate follows the chosen tier through angolare_b and angolare_L1.
                piastra.b = angolare.angolare_b;
                piastra.h = angolare.angolare_L1;
                piastra.esterna = 0;
                piastra.num_piastre = 1;
                piastra.numero = 1;
                foratura = new clForatura();
                foratura.d = 11.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 3;
                // Set to 1 only in this pattern in the whole method; every other pattern either
                // leaves file_uguali alone or sets it to 0.
                foratura.file_uguali = 1;
                foratura.sfalsamento_file = 0;
                foratura.scost_fila = 5.0;
                foratura.numero = 1;
                foratura.nome = "foratura superiore";
                foratura.passo_long = 32.0;
                foratura.passo_trasv = 25.0;
                piastra.Forature.Add(foratura);
                // b_libero = 91 − (3 − 0.5) × 32 = 11, so dist_lato_long = 5.5 and the offset is
                // {5.5, 594 − 8 = 586}. For b = 118 it is 38, giving 19.
                b_libero = piastra.b - (foratura.numero_file_trasv - 0.5) * foratura.passo_long;
                foratura.dist_lato_trasv = 8.0;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i28 = new double[2]
                {
          foratura.dist_lato_long,
          piastra.h - foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i28, 0.0, -Math.PI / 2.0, 0.0, 0.0);
                foratura = new clForatura();
                foratura.d = 11.0;
                foratura.numero_file_long = 5;
                foratura.numero_file_trasv = 3;
                foratura.sfalsamento_file = 0;
                foratura.numero = 2;
                foratura.nome = "foratura inferiore";
                foratura.passo_long = 32.0;
                foratura.passo_trasv = 25.0;
                piastra.Forature.Add(foratura);
                // b_libero = 91 − (3 − 1) × 32 = 27, so dist_lato_long = 13.5. dist_lato_trasv = 5
                // + (5 − 1) × 25 = 105, giving an offset of {13.5, 105}.
                b_libero = piastra.b - (foratura.numero_file_trasv - 1.0) * foratura.passo_long;
                foratura.dist_lato_trasv = 5.0 + (foratura.numero_file_long - 1.0) * foratura.passo_trasv;
                foratura.dist_lato_long = b_libero / 2.0;
                double[] dist_i29 = new double[2]
                {
          foratura.dist_lato_long,
          foratura.dist_lato_trasv
                };
                foratura_calcola_fori(foratura, 10000.0, dist_i29, 0.0, -Math.PI / 2.0, 0.0, 0.0);
            }
            // Runs over every plate and hole pattern built in this call, whatever the branch, and
            // sets each pattern's fori_salva to 0.
            foreach (clPiastra piastraCorrente in angolare.piastre)
            {
                foreach (clForatura foraturaCorrente in piastraCorrente.Forature)
                    foraturaCorrente.fori_salva = 0;
            }
            // Pads by repeating element 0 only, so it needs at least one entry. {30} becomes {30,
            // 30, 30, 30}, and {30, 10} also becomes {30, 30, 30, 30}.
            if (angolare.angolare_connettori_numero.Length < 4)
            {
                angolare.angolare_connettori_numero = new int[4]
                {
          angolare.angolare_connettori_numero[0],
          angolare.angolare_connettori_numero[0],
          angolare.angolare_connettori_numero[0],
          angolare.angolare_connettori_numero[0]
                };
            }
            // Final clamp against whichever angolare_connettori the block now holds, including a
            // list no branch assigned in this call. For example, index 2 with two connectors
            // becomes 0.
            if (angolare.angolare_connettore >= angolare.angolare_connettori.Length)
                angolare.angolare_connettore = 0;
        }
    }
}
