using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Management;


namespace ixraVel
{
    /// <summary>
    /// Undo/redo list of drawing actions; index_unodredo points at the entry the next undo or redo
    /// moves away from.
    /// </summary>
    public class clHistory
    {
        public List<clAction> ListActions = new List<clAction>();
        public int index_unodredo = 0;

        public void reset()
        {
            this.ListActions = new List<clAction>();
            this.index_unodredo = 0;
        }

        /// <summary>
        /// Only type and element are stored; val1..val3 and extra_val are not copied into the
        /// action, and check_data_count is computed but not used.
        /// </summary>
        public void Action_add(string type, object element, string val1, string val2, string val3, string[] extra_val)
        {
            int check_data_count = 6;   //codice controllo parziale per l'inserimento correttor delle azioni: 3 dati base + almeno 3 dati extra
            if (extra_val != null)
                check_data_count += extra_val.Length;

            clAction azione = new clAction();
            azione.type = type;

            //inserisco l'elemento, saràpoi quello sulla quale eseguiro l'azione
            if (element != null)
                azione.obj = element;

            this.ListActions.Add(azione);
            // Each add moves the index to the new last entry without dropping later entries, so
            // actions undone earlier stay in the list after a new add.
            this.index_unodredo = this.ListActions.Count - 1;
        }

        /// <summary>
        /// Returns null when the index is already at 0, so the first action in the list is never
        /// returned by undo.
        /// </summary>
        public clAction action_get_UNDO()
        {
            clAction current = null;
            if (this.index_unodredo <= 0)
                return current;
            this.index_unodredo--;
            // Clamps the index back into range, in case it moved past the end of the list.
            if (this.index_unodredo >= this.ListActions.Count)
            {
                this.index_unodredo = this.ListActions.Count - 1;
            }
            current = this.ListActions[this.index_unodredo];
            return current;
        }

        /// <summary>
        /// Steps forward first; on an empty list the index is left at -1 and null is returned.
        /// </summary>
        public clAction action_get_REDO()
        {
            this.index_unodredo++;
            if (this.index_unodredo < 0)
            {
                this.index_unodredo = 0;
                return null;
            }

            // Past the end the index is pinned to the last entry, so repeated redo calls keep
            // returning null without running away.
            if (this.index_unodredo >= this.ListActions.Count)
            {
                this.index_unodredo = this.ListActions.Count - 1;
                return null;
            }

            return this.ListActions[this.index_unodredo];
        }

    }

    /// <summary>
    /// One undoable step: type names the action and obj is the drawing element it acted on.
    /// </summary>
    public class clAction
    {
        public string type = "";
        public string data_type = "";   // tipo dei dati inseriti in data value
        public string data_value = "";  // ulteriori dati (troviamo il significato in base al tipo di dato)
        public object obj;  //oggetto (disegno, quota, ecc...) sul quale è stta eseguita l'azione
        public List<string[]> extra_data = new List<string[]>(); //dati extra per l'azione 0 tipo dato, 1 valore
    }

}
