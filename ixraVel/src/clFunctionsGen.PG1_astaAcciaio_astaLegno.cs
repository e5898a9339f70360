/*
 * Connects a property grid control to structural model objects and computes wall panel data. The
 * builder methods `compila_PG1_trave_dati_fuoco` and `compila_PG1_astaLegno` fill the grid with
 * categories and items whose Tag strings act as keys. `PG1_change_astaAcciaio` takes such a key
 * with the edited value, applies it to a `clAstaAcciaio`, and returns a keyword for its caller.
 * `PG1_write_CategOpenClosed` saves the grid's expanded and collapsed state to a temporary file.
 * The wall methods check a wall's starting floor, split wall lengths into panel stretches, and
 * turn the openings inside each stretch into per-stretch reduction factors.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AxXtremePropertyGrid;
using XtremePropertyGrid;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Writes PG1.Tag as the first line, then one "label£flag" line per category and per tagged
        /// descendant, down to three levels below the categories. The flag is 1 when the item is
        /// expanded and 0 otherwise. Top-level categories are labelled by Caption and descendants
        /// by Tag. The file is overwritten on every call, and the method returns an empty string.
        /// </summary>
        public static string PG1_write_CategOpenClosed( ref AxXtremePropertyGrid.AxPropertyGrid PG1 )
        {
            string file = PG1_datacateg_filename();
            string txt = "";
            // A null grid Tag gives an empty first line, so the category lines still start on the
            // second line.
            if( PG1.Tag != null )
                txt = PG1.Tag.ToString();
            // Exceptions from creating or writing the file are not caught here and reach the
            // caller; the using block closes the writer in either case.
            using ( StreamWriter sw = new StreamWriter( file ) ) 
            {
                sw.WriteLine( txt );
                foreach ( XtremePropertyGrid.PropertyGridItem pgi_cat0 in PG1.Categories )
                {
                    // Trim runs on the whole line after the flag is appended, so only leading
                    // spaces of the caption are removed. The caption "dati trave " from
                    // compila_PG1_astaLegno is written as "dati trave £1" when expanded.
                    txt = pgi_cat0.Caption + "£";
                    if( pgi_cat0.Expanded ) txt += "1"; else txt += "0";
                    sw.WriteLine( txt.Trim() );
                    foreach ( XtremePropertyGrid.PropertyGridItem pgi_cat1 in pgi_cat0.Childs )
                    {
                        // An item without a Tag is skipped together with its whole subtree, so a
                        // tagged grandchild under an untagged child is never written.
                        if( pgi_cat1.Tag != null )
                        {
                            txt = (pgi_cat1.Tag).ToString() + "£";
                            if( pgi_cat1.Expanded ) txt += "1"; else txt += "0";
                            sw.WriteLine( txt.Trim() );
                            foreach ( XtremePropertyGrid.PropertyGridItem pgi_cat2 in pgi_cat1.Childs )
                            {
                                if( pgi_cat2.Tag != null )
                                {
                                    txt = (pgi_cat2.Tag).ToString() + "£";
                                    if( pgi_cat2.Expanded ) txt += "1"; else txt += "0";
                                    sw.WriteLine( txt.Trim() );
                                    foreach ( XtremePropertyGrid.PropertyGridItem pgi_cat3 in pgi_cat2.Childs )
                                    {
                                        if( pgi_cat3.Tag != null )
                                        {
                                            txt = (pgi_cat3.Tag).ToString() + "£";
                                            if( pgi_cat3.Expanded ) txt += "1"; else txt += "0";
                                            sw.WriteLine( txt.Trim() );
                                        }
                                        
                                    }
                                }
                                
                            }
                           
                        }
                        
                    }
                    
                }


            }

            return "";
        }
        public static string PG1_datacateg_filename()
        {
            // The fixed file name is joined to frmMain.DirTmp, so every call targets the same
            // file.
            string finout = Path.Combine( frmMain.DirTmp, "PG1_datacat.dax" );
            return finout;
        }

        /// <summary>
        /// Applies one edited grid value, identified by the key voce, to asta. Returns "" by
        /// default, "update_TV" after a name or description change, and "compila_PG1" for a
        /// negative length. For materiale., alluminio. and sezione. keys it returns whatever the
        /// delegated handler returns. A null asta returns "" with no change. Most switch cases read
        /// the new value from e.item.Value; the nome, descrizione, numero and param keys use value.
        /// </summary>
        public static string PG1_change_astaAcciaio(  ref clAstaAcciaio asta, string voce, object value, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e )
        {
            string ritorno = "";
            if( asta == null ) return ritorno;
            int n = 0;
            double d = 0;
            // Both the materiale. and alluminio. prefixes go to the aluminium handler only when
            // materiale_tipo is 1. Otherwise these keys match no switch case and change nothing
            // here.
            if( voce.StartsWith( "materiale." ) && asta.materiale_tipo == 1 )
            {
                ritorno = PG1_change_materialeAlluminio( ref asta.alluminio, voce, value, ref e );
            }
            if( voce.StartsWith( "alluminio." ) && asta.materiale_tipo == 1 )
            {
                ritorno = PG1_change_materialeAlluminio( ref asta.alluminio, voce, value, ref e );
            }
            // sezione.numero is left to the switch because it needs ListSezioni. Every other
            // sezione. key goes to PG1_change_sezione, so sezione.tipologia is handled both there
            // and in the switch below.
            if ( voce.StartsWith( "sezione." ) && ! voce.StartsWith( "sezione.numero" ) )
            {
                ritorno = PG1_change_sezione( ref asta.sezione, voce, value, ref e );
            }
            switch ( voce )
            {
                case "descrizione":
                    asta.descrizione = value.ToString();
                    ritorno = "update_TV";
                    break;
                case "nome":
                    asta.nome = value.ToString();
                    ritorno = "update_TV";
                    break;
                case "numero":
                    asta.numero =func_converti_string_to_int( value.ToString() );
                    break;
                case "acciaio.classe":
                    try
                    {
                        // The entered class is converted to an int and stored, then calcola_fu_fy
                        // recomputes the strengths. Any exception is shown in a message box and
                        // processing continues after the switch.
                        n = func_converti_string_to_int( e.item.Value.ToString() );
                        asta.acciaio.classe = n;
                        asta.acciaio.calcola_fu_fy();
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la classe acciaio \n" + ee.Message );
                    }
                    break;
                case "acciaio.fy":
                    try
                    {
                        d = func_converti_string_to_db( e.item.Value.ToString() );
                        // If fy is still 0 it is computed first, so the comparison uses a real
                        // value. Only a positive value that differs from fy is kept. It is stored
                        // as fyk_esplicita and the class is switched to the entry whose trimmed
                        // lower-case name starts with "espl". If several entries match, the last
                        // one wins; if none match, classe is unchanged. Entering 0 or the current
                        // fy changes nothing.
                        if ( asta.acciaio.fy == 0 )
                        {
                            asta.acciaio.calcola_fu_fy();
                        }
                        if ( d > 0 && d != asta.acciaio.fy )
                        {
                            asta.acciaio.fyk_esplicita = d;
                            asta.acciaio.calcola_fu_fy();
                            for ( n = 0; n < asta.acciaio.classi.Length; n++ )
                            {
                                if ( asta.acciaio.classi[n].ToLower().Trim().StartsWith( "espl" ) )
                                {
                                    asta.acciaio.classe = n;
                                }
                            }
                        }
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la classe acciaio \n" + ee.Message );
                    }
                    break;
                case "acciaio.fuk":
                    try
                    {
                        d = func_converti_string_to_db( e.item.Value.ToString() );
                        // Same rule as fy, applied to fuk and fuk_esplicita.
                        if ( asta.acciaio.fuk == 0 )
                        {
                            asta.acciaio.calcola_fu_fy();
                        }
                        if ( d > 0 && d != asta.acciaio.fuk )
                        {
                            asta.acciaio.fuk_esplicita = d;
                            asta.acciaio.calcola_fu_fy();
                            for ( n = 0; n < asta.acciaio.classi.Length; n++ )
                            {
                                if ( asta.acciaio.classi[n].ToLower().Trim().StartsWith( "espl" ) )
                                {
                                    asta.acciaio.classe = n;
                                }
                            }
                        }
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la classe acciaio \n" + ee.Message );
                    }
                    break;
                case "sezione.tipologia":
                    try
                    {
                        // The entered index selects one '|'-separated entry of sezioni_ammesse; an
                        // index out of range throws and ends in the message box. The order
                        // matters: the section type is derived from tipologia before
                        // inizializza(0) resets the bar, and the archive defaults are applied
                        // last.
                        n =func_converti_string_to_int( e.item.Value.ToString() );
                        asta.sezione.tipologia = asta.sezioni_ammesse.Split( '|' )[ n ];
                        asta.sezione.tipo_from_tipologia();
                        asta.inizializza( 0 );
                        asta_acciaio_imposta_da_archivio( asta );
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la tipologia di profilo \n" + ee.Message );
                    }
                    break;
                case "sezione.numero":
                    try
                    {
                        n = func_converti_string_to_int( e.item.Value.ToString() );
                        // inizializza(1) runs before either branch below, so the bar is reset even
                        // when the index later turns out to be invalid.
                        asta.inizializza( 1 );
                        // Index -1 selects the user-defined section, looked up by name in the
                        // archive. The early return skips imposta_da_sezione and the param
                        // handling below.
                        if ( n == -1 )
                        {
                            asta.sezione.nome = "UTENTE";
                            asta.sezione.id = "";
                            asta.sezione.numero = 0;
                            asta.xSezione = archivio_componenti_get_xml_componente( "profili_acciaio", "name", asta.sezione.nome );
                            asta.sezione.descrizione = "UTENTE";
                            return "";
                        }
                        // An index at or past the end of ListSezioni is rejected with a message. A
                        // negative index other than -1 throws on the lookup and is reported by the
                        // catch.
                        if ( asta.ListSezioni.Count <= n )
                        {
                            MessageBox.Show( "Impossibile aggiornare i dati della sezione", "archivio profili acciaio", MessageBoxButtons.OK, MessageBoxIcon.Error );
                            return "";
                        }
                        // Each ListSezioni row holds the name at [0], the id at [1] and the number
                        // as text at [2].
                        string[] sza = asta.ListSezioni[ n ];
                        asta.sezione.nome = sza[ 0 ];
                        asta.sezione.id = sza[ 1 ];
                        asta.sezione.numero =func_converti_string_to_int( sza[ 2 ] );
                        // The archive is searched by id first and by name only when the id finds
                        // nothing.
                        asta.xSezione = archivio_componenti_get_xml_componente( "profili_acciaio", "id", asta.sezione.id );
                        if ( asta.xSezione == null )
                        {
                            asta.xSezione = archivio_componenti_get_xml_componente( "profili_acciaio", "name", asta.sezione.nome );
                        }
                        asta.sezione.imposta_sezione_da_xml( asta.xSezione );
                        // If the section is null after loading it is replaced by a new clSezione,
                        // so imposta_Pline always has an object to work on.
                        if ( asta.sezione == null )
                        {
                            MessageBox.Show( "Impossibile caricare i dati della sezione in acciaio" );
                            asta.sezione = new clSezione();
                        }
                        asta.sezione.imposta_Pline();
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la tipologia di profilo \n" + ee.Message );
                    }
                    break;
                case "L":
                    try
                    {
                        d = func_converti_string_to_db( e.item.Value.ToString() );
                        // A negative length is rejected, leaving L unchanged and asking the caller
                        // to rebuild the grid; zero is accepted.
                        if ( d < 0 )
                        {
                            return "compila_PG1";
                        }
                        asta.L = d;

                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la tipologia di profilo \n" + ee.Message );
                    }
                    break;
                case "Rxy":
                    try
                    {
                        // Rxy, Rz and Rxz are stored as converted, with no range check.
                        d = func_converti_string_to_db( e.item.Value.ToString() );
                        asta.Rxy = d;
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la tipologia di profilo \n" + ee.Message );
                    }
                    break;
                case "Rz":
                    try
                    {
                        d = func_converti_string_to_db( e.item.Value.ToString() );
                        asta.Rz = d;
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la tipologia di profilo \n" + ee.Message );
                    }
                    break;
                case "Rxz":
                    try
                    {
                        d = func_converti_string_to_db( e.item.Value.ToString() );
                        asta.Rxz = d;
                    }
                    catch ( Exception ee )
                    {
                        MessageBox.Show( "Impossibile aggiornare la tipologia di profilo \n" + ee.Message );
                    }
                    break;
            }
            // Every key starting with "sezione" that reaches this point, including sezione.numero
            // and sezione.tipologia, makes the bar re-read its section data.
            if ( voce.StartsWith( "sezione" ) )
            {
                asta.imposta_da_sezione();
            }
            // Parameter keys have the form prefix|tag, as built by compila_PG1_astaLegno ("param|"
            // + par.tag). A key without '|' returns "" and discards any earlier result. An unknown
            // tag is ignored, and a found parameter stores the value as a string.
            if ( voce.Contains( "param" ) )
            {
                if ( voce.Split( '|' ).Length < 2 )
                {
                    return "";
                }
                voce = voce.Split( '|' )[ 1 ];
                clParametro Parsez = func_Find_parametro( voce, ref asta.Parametri );
                if ( Parsez != null )
                {
                    Parsez.value = value.ToString();
                }
            }
            return ritorno;
        }

        /// <summary>
        /// Appends a fire-check category and an exposure category for six faces to PG1, clearing
        /// the grid first when bclear is true. Nothing is added if trave or unione is null. The
        /// item Tags fuoco_opt_verifica, fuoco_treq or fuoco_tf, and fuoco_esposizione_lato|i are
        /// the keys a change handler receives.
        /// </summary>
        public static void compila_PG1_trave_dati_fuoco( ref clTrave trave, ref AxPropertyGrid PG1, ref clUnione unione, bool bclear = true )
        {
            if ( trave == null ) return;
            if ( unione == null ) return;
            int iii = 0;
            int ntrave = trave.numero;
            if ( bclear )
            {
                PG1.Categories.Clear();
            }
            PG1.HelpVisible = true;
            PropertyGridItem pgiTop = null;
            if ( PG1.Categories.Count > 0 )
            {
                pgiTop = PG1.Categories[ PG1.Categories.Count - 1 ];
            }
            pgiTop = PG1.AddCategory( @"Verifica resistenza al fuoco" );
            PropertyGridItem pgi= pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "effettua verifica", trave.fuoco_opt_verifica );
            pgi.Tag = @"fuoco_opt_verifica";
            // Any value other than 0 or 1 is reset to 0 before Value is assigned, so the enum
            // always shows one of its two constraints.
            if ( trave.fuoco_opt_verifica != 0 && trave.fuoco_opt_verifica != 1 )
            {
                trave.fuoco_opt_verifica = 0;
            }
            pgi.Constraints.Add( "SI", 1 );
            pgi.Constraints.Add( "NO", 0 );
            pgi.Value = trave.fuoco_opt_verifica;
            pgi.Description = "Effettua la verifica di resistenza al fuoco della trave secondo EC5 - UNI EN 1995-1-2";
            // Beams tagged trave_appoggi and unions of type aste_particolari show and edit the
            // beam's own fuoco_treq; all others show the union's fuoco_tf.
            if ( trave.tag == @"trave_appoggi" || unione.tipo == @"aste_particolari" )
            {
                pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, "treq [min]", trave.fuoco_treq.ToString() );
                pgi.Tag = @"fuoco_treq";
                pgi.Description = @"Tempo di resistenza al fuoco richiesto";
            }
            else
            {
                pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, "treq [min]", unione.fuoco_tf.ToString() );
                pgi.Tag = @"fuoco_tf";
                pgi.Description = @"Tempo di resistenza al fuoco richiesto";
            }
            clFuoco cfuoco= new clFuoco();
            pgiTop.Expanded = true;

            pgiTop = PG1.AddCategory( @"esposizione" );
            // desc and praDesc run parallel to index 0..5 of fuoco_esposizione_lato and
            // fuoco_esposizione_opt_show, so the loop expects six entries in each array.
            string[] desc = new string[] { "estradosso", "lato dx", "intradosso", "lato sx", "estrem. iniz.", "estrem.fin." };
            string[] praDesc = new string[] { "estradosso trave o, per le colonne lato parallelo alla base della sezione",
                                              "lato destro, parallelo all'altezza della sezione",
                                              "intradosso trave, parallelo alla base. Nelle colonne lato corrispondente alla base",
                                              "lato sinistro, parallelo all'altezza della sezione",
                                              "faccia corrispondente alla sezione dell'estremo iniziale della trave",
                                              "faccia corrispondente alla sezione dell'estremo finale della trave"
                                            };
            pgiTop.Expanded = true;
            for ( iii = 0; iii < 6; iii++ )
            {
                // fuoco_esposizione_opt_show sets how each face is shown. -2 hides it, 0 or 1
                // gives an enum (esposto 0, non esposto -1), and 2 gives free text where a
                // positive number is a protection thickness. Any other value shows nothing.
                if ( trave.fuoco_esposizione_opt_show[ iii ] != -2 )
                {
                    if ( trave.fuoco_esposizione_opt_show[ iii ] == 0 || trave.fuoco_esposizione_opt_show[ iii ] == 1 )
                    {
                        pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemEnum, desc[ iii ], trave.fuoco_esposizione_lato[ iii ] );
                        pgi.Tag = @"fuoco_esposizione_lato|" + iii.ToString();
                        pgi.Constraints.Add( "esposto", 0 );
                        pgi.Constraints.Add( "non esposto", -1 );
                        pgi.Value = trave.fuoco_esposizione_lato[ iii ];
                        pgi.Description = "tipo di esposizione del lato/estremo asta:\n" + praDesc[ iii ];
                    }
                    if ( trave.fuoco_esposizione_opt_show[ iii ] == 2 )
                    {
                        pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, desc[ iii ], trave.fuoco_esposizione_lato[ iii ].ToString() );
                        pgi.Tag = @"fuoco_esposizione_lato|" + iii.ToString();
                        pgi.Description = "tipo di esposizione del lato/estremo asta:\n" + praDesc[ iii ];
                        pgi.Description += "\n\n 0: esposto\n -1 : protetto\n > 0 spessore strato protezione";
                    }
                }
            }

            pgiTop.Expanded = true;
        }
        /// <summary>
        /// Fills the grid for a timber beam. In "full" mode it adds a header category with numero
        /// (read-only), nome and descrizione. Otherwise items go into the last existing category,
        /// or into a new "dati trave " category if the grid is empty. Then it adds every parameter
        /// whose pg is not 0.
        /// </summary>
        public static void compila_PG1_astaLegno( ref clTrave trave, ref AxPropertyGrid PG1,string mode, string tag, bool bclear, ref List<clMaterialeLegno> ArchivioMaterialeLegno )
        {
            if ( trave == null ) return;
            string sdum = "";
            string sdumOpz= "";
            String sUM = "";
            int ntrave = trave.numero;
            if ( bclear )
            {
                PG1.Categories.Clear();
            }
            PG1.HelpVisible = true;
            PropertyGridItem pgiTop = null;
            if ( PG1.Categories.Count > 0 )
            {
                pgiTop = PG1.Categories[ PG1.Categories.Count - 1 ];
            }
            PropertyGridItem pgi;
            if ( mode == "full" )
            {
                // This Tag, such as "trave-7", is the first line PG1_write_CategOpenClosed writes.
                PG1.Tag = "trave-" + ntrave.ToString();
                pgiTop = PG1.AddCategory( @"dati trave " );
                pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, "numero", trave.numero );
                pgi.Tag = "numero"; pgi.ReadOnly = true;
                pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, "nome", trave.nome ); pgi.Tag = "nome";
                pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, "descrizione", trave.descrizione );
                pgi.Tag = "descrizione";
            }
            else if ( pgiTop == null )
            {
                pgiTop = PG1.AddCategory( @"dati trave " );
            }
            // The surrounding pipes keep "esiste" from matching inside a longer name in pg1_show.
            if ( trave.pg1_show.Contains("|esiste|") )
            {
                pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "esiste", trave.esiste );
                pgi.Tag = "esiste"; pgi.Description = "";
                pgi.Constraints.Add( "NO", 0 );
                pgi.Constraints.Add( "SI", 1 );
                pgi.Value = trave.esiste;
            }
            pgiTop.Expanded = true;
            foreach ( clParametro par in trave.Parametri )
            {
                if ( par.pg != 0 )
                {
                    string dum = par.titolo;
                    sUM = "";
                    sdumOpz = "";
                    if ( par.UM.Length > 0 )
                    {
                        sUM = " [" + par.UM + "]";
                    }
                    // A new category opens whenever categoria differs from the previous shown
                    // parameter's, so the order ABA produces three categories A, B, A. A first
                    // parameter with an empty categoria stays in the current top category.
                    if ( par.categoria != sdum )
                    {
                        sdum = par.categoria;

                        pgiTop = PG1.AddCategory( sdum );
                        pgiTop.Expanded = true;
                    }
                    // Each row of opzioni holds a value in column 0 and a label in column 1. The
                    // label is shown as the constraint, and every row is also listed as "value :
                    // label;" in the help text.
                    if ( par.opzioni != null )
                    {
                        pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemEnum, dum + sUM, par.value );
                        
                        for ( int numOpz = 0; numOpz < par.opzioni.GetLength( 0 ); numOpz++ )
                        {
                            pgi.Constraints.Add( par.opzioni[ numOpz, 1 ],par.opzioni[ numOpz, 0 ] );
                            sdumOpz += "\n " + par.opzioni[ numOpz, 0 ] + " : " + par.opzioni[ numOpz, 1 ] + ";";
                        }
                        pgi.Value = par.value;
                    }
                    else
                    {
                        pgi = pgiTop.AddChildItem( XtremePropertyGrid.PropertyItemType.PropertyItemString, dum + sUM, par.value );
                    }
                    // An empty tag becomes "param" and stays so for the remaining parameters,
                    // giving keys "param|<par.tag>" that PG1_change_astaAcciaio splits on '|'.
                    if ( tag == "" )
                        tag = "param";
                    pgi.Tag = tag + "|" + par.tag;
                    pgi.Description = par.descrizione + " "+sUM +" "+sdumOpz;
                }
            }
            pgiTop.Expanded = true;
        }
        /// <summary>
        /// Checks whether the wall can start from floor npiano_start. Returns "" when it can or
        /// when npiano_start is -1, and an explanation otherwise. When a lower wall interferes, the
        /// wall's piano_inferiore is set to -1, the default lower floor. Null inputs or an unknown
        /// floor return a message and change nothing.
        /// </summary>
        public static string parete_verifica_piano_partenza( ref clParete_PlatformFrame parete,ref clStruttura_platform_frame struttura, int iall, int npiano_start )
        {
            string txt = "";
            if ( npiano_start == -1 ) return "";
            if ( struttura == null )
            {
                return "Struttura non esistente";
            }
            if ( parete == null )
            {
                return "parete non esistente";
            }

            clPiano piano = func_Find_piano( "", parete.piano, ref struttura.Piani );
            if ( piano == null ) return "piano della parete inesistente";
            double quota_fond = piano.h_fond;
            double quota_interp = piano.h_interpiano;
            clPiano pdum0 = null, pdum1 = null;
            clParete_PlatformFrame pdum = null;
            // Starting from floor 0 is refused whenever find_pareteInf finds any wall below.
            if ( npiano_start == 0 )
            {
                pdum = find_pareteInf( ref parete, ref struttura, 1 );
                if ( pdum != null )
                {
                    txt = "La parete non può partire dal piano 0 perchè interferisce con la ";
                    txt += "parete sottostante (n. " + pdum.numero.ToString() + " al piano " + pdum.piano.ToString() + ")\n";
                    txt += "E' stato assunto come piano di partenza quello di default (sottostante).\n" +
                        "Modificare la geomtria delle pareti " +
                        "sottostanti e reimpostare la quota di partenza della parete";
                    parete.piano_inferiore = - 1;
                    return txt;
                }
                return "";

            }

            pdum0 = find_piano_inf( piano, ref struttura.Piani );
            // A lower floor whose h_fond is not below this floor's h_fond resets piano_inferiore
            // to -1 before the lookup is repeated.
            if( pdum0 != null && pdum0.h_fond >= piano.h_fond ) 
            {
                parete.piano_inferiore = -1;
                pdum0 = find_piano_inf( piano, ref struttura.Piani );
            }
            pdum = find_pareteInf( ref parete, ref struttura, 1 );
            
            // When a wall below exists, pdum0 becomes that wall's floor, which is the floor the
            // start height is compared against.
            if ( pdum != null )
            {
                pdum0 = func_Find_piano("", pdum.piano, ref struttura.Piani);
            }
            // The interference error needs five things: a wall below, piano_inferiore > 0, both
            // floors found, the wall below not on the chosen lower floor, and the start floor's
            // h_fond below that of the lower wall's floor.
            if ( npiano_start > 0 )
            {
                pdum1 = func_Find_piano( "", npiano_start, ref struttura.Piani );
            }
            /*verifica esistenza parete sottostante fuori dal piano, che interferisca col piano */

            if ( pdum != null &&
                parete.piano_inferiore > 0 && pdum0 != null && pdum1 != null && pdum.piano != parete.piano_inferiore 
                    &&
                pdum1.h_fond < pdum0.h_fond )
            {
                // The message quotes piano_inferiore before it is reset two lines later.
                txt = "La parete non può partire dal piano " + parete.piano_inferiore + " perchè interferisce con la ";
                txt += "parete sottostante (n. " + pdum.numero.ToString() + " al piano " + pdum.piano.ToString() + ")\n";
                txt += "E' stato assunto come piano di partenza quello di default (sottostante).\n" +
                    "Modificare la geomtria delle pareti " +
                    "sottostanti e reimpostare la quota di partenza della parete";
                parete.piano_inferiore = -1;
                return txt;
            }

            return txt;
        }
        /// <summary>
        /// Splits each solid stretch of the wall into panels no wider than b_max_pannello. When
        /// opt_aperture is not 0 it also adds one entry per opening. Panel rows hold six values:
        /// x0, x1, b, n_foro_dx, n_chius_sx, n_chius_dx. Opening rows hold seven: x, xend, b,
        /// opening index, 1, 1, nXlimit. A width from 0 up to 300 returns an empty list, and -1
        /// means one panel per stretch.
        /// </summary>
        public static System.Collections.Generic.List<double[]> parete_get_List_Tratti_x_pannelli( ref clParete_PlatformFrame parete, int opt_aperture )
        {
            System.Collections.Generic.List<double[]> List_Tratti = new System.Collections.Generic.List<double[]>();
            double x0 = 0, x1 = 0, b = 0;
            if ( parete.b_max_pannello < 300 && parete.b_max_pannello >= 0 ) return List_Tratti;
            double blimit = parete.b_max_pannello;
            int nn = parete.Arr_Lx.GetLength( 0 );
            // Arr_Lx holds one row per solid stretch, one more than the openings. When
            // verifica_aperture rebuilds it, nn is read again, so the loop covers every stretch.
            if ( nn != parete.Aperture.Count + 1 )
            {
                parete.verifica_aperture();
                nn = parete.Arr_Lx.GetLength( 0 );
            }
            System.Collections.Generic.List<string> out_err = new System.Collections.Generic.List<string>();
            for ( int i = 0; i < nn; i++ )
            {
                double l = parete.Arr_Lx[ i, 0 ];
                double x = parete.Arr_Lx[ i, 1 ];
                double xend = x + l;
                /* verifica se divisione in pannelli */
                int nx = (int)Math.Ceiling( l / parete.b_max_pannello );
                if ( parete.b_max_pannello == -1 )
                {
                    nx = 1;
                    blimit = l;
                }
                for ( int a = 0; a < nx; a++ )
                {
                    // Panel a starts a·blimit from the stretch start, and both its ends are capped
                    // at the stretch end.
                    x0 = Math.Min( xend, (x + ( a ) * blimit) );
                    x1 = Math.Min( xend, (x0 + blimit) );
                    b = x1 - x0;
                    // With blimit not negative, xx1 equals xend, so dd is the length still left in
                    // the stretch after this panel.
                    double xx1 = Math.Min( xend + blimit, xend );
                    double dd = xx1 - x1;
                    // A leftover shorter than 300 mm is added to the current panel, so that panel
                    // exceeds the maximum width. For example, l = 2500 and blimit = 1200 at a = 1
                    // give x1 = 2400 and dd = 100, so that panel ends at 2500 with b = 1300 and is
                    // the last of the stretch. A warning is logged on the wall and returned in out_err.
                    if ( dd < 300 && dd > 0 )
                    {
                        b += dd;
                        x1 = xx1;
                        nx = a + 1;
                        // Panels are numbered from 1 across the whole list: the enlarged panel is
                        // Count+1 and the short leftover would have been Count+2.
                        String sdum = "Il pannello " + ( List_Tratti.Count + 2 ).ToString() + " < 300 mm.\n";
                        sdum += "Il pannello " + ( List_Tratti.Count + 1 ).ToString() + " è stato allungato di " + dd.ToString();
                        sdum += " mm " + "oltre la lunghezza massima impostata";
                        out_err.Add( sdum );
                        parete.xml_add_msg_marked( sdum, "pannelli", "controllo geometria pannelli", "controlli", true );
                    }
                    // n_foro_dx is the panel's index within its stretch and -1 for the last panel
                    // of the stretch.
                    int n_foro_dx = a;
                    int n_chius_sx = 1;
                    int n_chius_dx = 1;
                    // The closure flags are 0 at the wall's outer ends and 1 elsewhere.
                    // giunz_pannelli_in_fin set to 1 or 3 forces the left flag to 1; 2 or 3 forces
                    // the right flag to 1.
                    if ( i == 0 )
                    {
                        n_chius_sx = 0;
                    }
                    if ( i == nn - 1 )
                    {
                        n_chius_dx = 0;
                    }
                    if ( parete.XLam.giunz_pannelli_in_fin == 1 || parete.XLam.giunz_pannelli_in_fin == 3 )
                    {
                        n_chius_sx = 1;
                    }
                    if ( parete.XLam.giunz_pannelli_in_fin > 1 )
                    {
                        n_chius_dx = 1;
                    }
                    if ( a == nx - 1 ) n_foro_dx = -1;
                    List_Tratti.Add( new double[] { x0, x1, b, n_foro_dx, n_chius_sx, n_chius_dx } );
                }
                if ( opt_aperture != 0 )
                {
                    // There is one opening fewer than stretches, so opening i is added after
                    // stretch i and none follows the last stretch.
                    if ( i == nn - 1 )
                        continue;
                    b = parete.Aperture[ i ].b;
                    x = parete.Aperture[ i ].x;
                    xend = x + b;
                    int nXlimit = 1;
                    // nXlimit defaults to 1 and becomes 2 for a raised opening. It is 0 when the
                    // opening's top reaches the wall height at its midpoint. It is 3 when the
                    // opening starts at 0 and h_sottof_rip lies between 0 and h. Later checks
                    // override earlier ones, so a door reaching the top with a valid h_sottof_rip
                    // ends as 3.
                    if ( parete.Aperture[ i ].y > 0 )
                    {
                        nXlimit = 2;
                    }
                    if ( parete.Aperture[ i ].y + parete.Aperture[ i ].h >= parete.h_x( x + b / 2 ) )
                    {
                        nXlimit = 0;
                    }
                    if ( parete.Aperture[ i ].y == 0 && parete.Aperture[ i ].h_sottof_rip > 0 &&
                        parete.Aperture[ i ].h_sottof_rip < parete.Aperture[ i ].h)
                    {
                        nXlimit = 3;
                    }
                    List_Tratti.Add( new double[] { x, xend, b, i, 1, 1, nXlimit } );
                }


            }
            return List_Tratti;

        }
        /// <summary>
        /// For XLAM walls (tipo 2), gives one factor in (0, 1] per entry of XLam.ListTratti,
        /// reading x0 and x1 from the first two values as in parete_get_List_Tratti_x_pannelli. A
        /// null wall, another tipo, or a null or empty list returns a single-element array holding
        /// 0.
        /// </summary>
        public static double[] parete_XLAM_calcola_rid_Nif_da_M( ref clParete_PlatformFrame parete )
        {
            double[] ret = new double[ 1 ];
            if ( parete == null ) return ret;
            if ( parete.tipo != 2 ) return ret;//NO XLAM
            if ( parete.XLam.ListTratti == null ) return ret;
            int nvoc = parete.XLam.ListTratti.Count;
            if ( nvoc < 1 ) return ret;
            ret = new double[ nvoc ];
            int ndum = -1;
            foreach ( double[] tratto in parete.XLam.ListTratti )
            {
                ndum++;
                double x0 = tratto[ 0 ];
                double x1 = tratto[ 1 ];
                double dx = x1 - x0;
                ret[ ndum ] = 1.0;
                // A stretch with no positive length keeps factor 1.
                if ( dx <= 0 ) continue;
                // sum0 adds dx² and the squared distances from x0 to both edges of each
                // overlapping opening; sum1 does the same from x1. The factor is dx² over the
                // smaller sum. For a stretch 0..4000 with an opening at x 1000, b 1000: sum0 =
                // 21e6 and sum1 = 29e6, so the factor is 16/21 ≈ 0.762.
                double sum0 = dx * dx, sum1 = dx * dx;
                foreach ( clApertura ap in parete.Aperture )
                {
                    // An opening that only touches the stretch at an edge counts as outside.
                    if ( ap.x >= x1 || ap.x + ap.b <= x0 )
                        continue;
                    double ddx = ap.x - x0;
                    sum0 += ddx * ddx;
                    ddx = x1 - ap.x;
                    sum1 += ddx * ddx;
                    ddx = ap.x + ap.b - x0;
                    sum0 += ddx * ddx;
                    ddx = x1 - ap.x - ap.b;
                    sum1 += ddx * ddx;
                }
                double red = Math.Min( sum0, sum1 ) / (dx * dx);
                if ( red == 0 ) red = 1;
                red = 1.0 / red;
                // Each sum is at least dx², so the ratio is at least 1; the inverse therefore lies
                // in (0, 1], with 1 when no opening overlaps.
                red = Math.Min( 1.0, red );
                ret[ ndum ] = red;
            }
            return ret;
        }


    }
}
