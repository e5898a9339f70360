/*
 * Gives undo and redo for a set of registered objects by serializing each one with BinaryFormatter
 * and later copying the deserialized public state back into the same live instances. Callers
 * register objects, then call BeginOperation before each change; that pushes a capture of every
 * tracked object onto the undo stack and empties the redo stack. Undo and Redo each pop a
 * snapshot, push a fresh capture of the present state onto the opposite stack, then restore the
 * popped one. UndoHelper wraps BeginOperation and the change in one call, and every caller shares
 * one manager reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

namespace ixraVel
{
    /// <summary>
    /// Stato serializzato di un oggetto
    /// </summary>
    [Serializable]
    public class SystemSnapshot
    {
        public DateTime Timestamp;
        public string Description;
        /// <summary>
        /// Keyed by each tracked object's GetHashCode at capture time, and restore looks objects up
        /// by the same value; an object whose serialization fails has no entry and is left
        /// untouched on restore.
        /// </summary>
        public Dictionary<int, byte[]> ObjectStates; // HashCode -> Serialized data
        
        public SystemSnapshot()
        {
            this.Timestamp = DateTime.Now;
            this.ObjectStates = new Dictionary<int, byte[]>();
        }
    }
    
    /// <summary>
    /// Sistema di Undo/Redo automatico basato su snapshot serializzati
    /// </summary>
    public class GlobalUndoManager
    {
        /// <summary>
        /// Created by Instance on first access; with the constructor private, all callers share
        /// these stacks and the tracked list.
        /// </summary>
        private static GlobalUndoManager instance;
        /// <summary>
        /// The top holds the state captured just before the latest operation, or the state replaced
        /// by the latest Redo.
        /// </summary>
        private Stack<SystemSnapshot> undoStack;
        /// <summary>
        /// Filled only by Undo and emptied by every SaveSnapshot, so redo stays available only
        /// until the next BeginOperation.
        /// </summary>
        private Stack<SystemSnapshot> redoStack;
        /// <summary>
        /// Holds strong references in registration order; RegisterObject refuses duplicates through
        /// Contains, which compares with Equals.
        /// </summary>
        private List<object> trackedObjects;
        /// <summary>
        /// Enforced only when SaveSnapshot pushes; pushes made by Redo are not trimmed until the
        /// next save.
        /// </summary>
        private int maxHistory = 50;
        /// <summary>
        /// Cleared only while Undo or Redo runs, so a BeginOperation reached from inside a restore,
        /// for example from a property setter, records nothing.
        /// </summary>
        private bool enabled = true;
        
        public static GlobalUndoManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new GlobalUndoManager();
                return instance;
            }
        }
        
        private GlobalUndoManager()
        {
            this.undoStack = new Stack<SystemSnapshot>();
            this.redoStack = new Stack<SystemSnapshot>();
            this.trackedObjects = new List<object>();
        }
        
        /// <summary>
        /// Registra un oggetto da tracciare
        /// </summary>
        public void RegisterObject(object obj)
        {
            // Null is ignored, and an object already present is not added a second time.
            if (obj != null && !trackedObjects.Contains(obj))
            {
                trackedObjects.Add(obj);
            }
        }
        
        /// <summary>
        /// Registra multipli oggetti
        /// </summary>
        public void RegisterObjects(params object[] objects)
        {
            foreach (var obj in objects)
            {
                RegisterObject(obj);
            }
        }
        
        /// <summary>
        /// Rimuove un oggetto dal tracking
        /// </summary>
        public void UnregisterObject(object obj)
        {
            // Snapshots already taken keep this object's bytes, but RestoreSnapshot no longer
            // visits it.
            trackedObjects.Remove(obj);
        }
        
        /// <summary>
        /// Salva lo stato corrente PRIMA di fare modifiche
        /// </summary>
        public void BeginOperation(string description)
        {
            if (!enabled) return;
            
            // Must run before the change, because the captured state is the one Undo goes back to.
            SaveSnapshot(description);
        }
        
        /// <summary>
        /// Salva uno snapshot dello stato corrente
        /// </summary>
        private SystemSnapshot CaptureSnapshot(string description)
        {
            var snapshot = new SystemSnapshot();
            snapshot.Description = description;
            
            // Serializza tutti gli oggetti tracciati
            foreach (var obj in trackedObjects)
            {
                try
                {
                    int hash = obj.GetHashCode();
                    // SerializeObject returns null instead of throwing for a type it cannot
                    // serialize, so such objects are skipped here without reaching the catch
                    // below.
                    byte[] data = SerializeObject(obj);
                    if (data != null)
                    {
                        snapshot.ObjectStates[hash] = data;
                    }
                }
                catch (Exception ex)
                {
                    // Log errore ma continua
                    LogError("Errore serializzazione " + obj.GetType().Name + ": " + ex.Message);
                }
            }
            
            return snapshot;
        }
        
        private void SaveSnapshot(string description)
        {
            var snapshot = CaptureSnapshot(description);
            undoStack.Push(snapshot);
            // A new operation starts a new branch of history, so the redo states can no longer be
            // reached.
            redoStack.Clear(); // Clear redo on new operation
            
            // Limita history
            while (undoStack.Count > maxHistory)
            {
                // Enumerating a Stack yields the top first, so list[0] is the newest and
                // list[Count-1] the oldest; pushing list[Count-2] down to list[0] rebuilds the
                // stack without the oldest entry. Example: 51 entries with a limit of 50, so one
                // pass drops the bottom snapshot and the loop ends.
                var list = new List<SystemSnapshot>(undoStack);
                undoStack.Clear();
                for (int i = 1; i < list.Count; i++)
                {
                    undoStack.Push(list[list.Count - 1 - i]);
                }
            }
        }
        
        /// <summary>
        /// Annulla l'ultima operazione
        /// </summary>
        public bool Undo()
        {
            // The top snapshot is the state saved before the last change, and it is restored.
            if (undoStack.Count == 0) // Nessuna operazione da annullare
                return false;
            
            // Reset in the finally block, so recording is switched back on even when a restore
            // throws.
            enabled = false; // Disabilita registrazione durante undo
            
            try
            {
                // The current state is the one Redo will restore.
                var previous = undoStack.Pop();
                redoStack.Push(CaptureSnapshot(previous.Description));
                
                // Ripristina lo snapshot precedente
                RestoreSnapshot(previous);
                
                return true;
            }
            finally
            {
                enabled = true;
            }
        }
        
        /// <summary>
        /// Ripristina l'operazione
        /// </summary>
        public bool Redo()
        {
            if (redoStack.Count == 0)
                return false;
            
            enabled = false;
            
            try
            {
                // Mirror of Undo: the present state goes onto the undo stack under the same
                // description before the redo state is applied.
                var snapshot = redoStack.Pop();
                undoStack.Push(CaptureSnapshot(snapshot.Description));
                RestoreSnapshot(snapshot);
                return true;
            }
            finally
            {
                enabled = true;
            }
        }
        
        /// <summary>
        /// Ripristina uno snapshot
        /// </summary>
        private void RestoreSnapshot(SystemSnapshot snapshot)
        {
            // Copia le proprietà salvate negli oggetti esistenti
            var objectsCopy = new List<object>(trackedObjects);
            
            // Iterates a copy, so a setter that registers or unregisters objects during the
            // restore cannot break this enumeration.
            foreach (var obj in objectsCopy)
            {
                int hash = obj.GetHashCode();
                // Objects registered after the snapshot was taken have no entry and keep their
                // present values.
                if (snapshot.ObjectStates.ContainsKey(hash))
                {
                    try
                    {
                        byte[] data = snapshot.ObjectStates[hash];
                        // Deserializing builds a new object graph; its member values, references
                        // to nested objects included, are set on the live instance, so nested
                        // objects are replaced rather than edited in place.
                        object deserialized = DeserializeObject(data);
                        if (deserialized != null)
                        {
                            // Copia le proprietà dall'oggetto deserializzato all'originale
                            CopyProperties(deserialized, obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError("Errore ripristino " + obj.GetType().Name + ": " + ex.Message);
                    }
                }
            }
        }
        
        /// <summary>
        /// Serializza un oggetto
        /// </summary>
        private byte[] SerializeObject(object obj)
        {
            if (obj == null) return null;
            
            try
            {
                // BinaryFormatter writes the whole reachable object graph and needs every type in
                // it marked Serializable; any failure yields null.
                var formatter = new BinaryFormatter();
                using (var stream = new MemoryStream())
                {
                    formatter.Serialize(stream, obj);
                    return stream.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Deserializza un oggetto
        /// </summary>
        private object DeserializeObject(byte[] data)
        {
            // Null or empty data yields null, as does any deserialization error, so
            // RestoreSnapshot leaves that object as it is.
            if (data == null || data.Length == 0) return null;
            
            try
            {
                var formatter = new BinaryFormatter();
                using (var stream = new MemoryStream(data))
                {
                    return formatter.Deserialize(stream);
                }
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Copia le proprietà da un oggetto all'altro
        /// </summary>
        private void CopyProperties(object source, object target)
        {
            if (source == null || target == null) return;
            
            // Members come from the source's runtime type, which matches the target because both
            // stem from the same tracked object.
            var type = source.GetType();
            
            // Copia tutti i campi e proprietà
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            
            foreach (var prop in properties)
            {
                // Only properties with both accessors are copied; an indexer fails on the null
                // index argument and the empty catch skips it.
                if (prop.CanRead && prop.CanWrite)
                {
                    try
                    {
                        var value = prop.GetValue(source, null);
                        prop.SetValue(target, value, null);
                    }
                    catch {}
                }
            }
            
            // Public fields are copied after properties, so a field value overwrites anything a
            // property setter wrote to it; non-public fields are not copied at all.
            foreach (var field in fields)
            {
                try
                {
                    var value = field.GetValue(source);
                    field.SetValue(target, value);
                }
                catch {}
            }
        }
        
        /// <summary>
        /// Log errori
        /// </summary>
        private void LogError(string message)
        {
        }
        
        /// <summary>
        /// Matches the Undo rule: every saved snapshot can be restored.
        /// </summary>
        public bool CanUndo { get { return undoStack.Count > 0; } }
        public bool CanRedo { get { return redoStack.Count > 0; } }
        public int UndoCount { get { return undoStack.Count; } }
        public string CurrentDescription 
        { 
            // Describes the operation the next Undo would revert, or an empty string when there is
            // none.
            get 
            { 
                return undoStack.Count > 0 ? undoStack.Peek().Description : ""; 
            } 
        }
        
        /// <summary>
        /// Drops both histories but keeps the registered objects and the MaxHistory limit.
        /// </summary>
        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
        }
        
        public int MaxHistory
        {
            get { return maxHistory; }
            // A new limit is applied at the next save, which then trims the oldest snapshots down
            // to it.
            set { maxHistory = value; }
        }
    }
    
    /// <summary>
    /// Helper per facile integrazione nelle form
    /// </summary>
    public static class UndoHelper
    {
        /// <summary>
        /// Wrapper per operazioni con undo automatico
        /// </summary>
        public static void ExecuteWithUndo(string description, Action operation)
        {
            // If operation throws, the snapshot stays on the undo stack and the exception reaches
            // the caller.
            GlobalUndoManager.Instance.BeginOperation(description);
            operation();
        }
        
        /// <summary>
        /// Versione with try-catch
        /// </summary>
        public static bool TryExecuteWithUndo(string description, Action operation)
        {
            // Exceptions from the snapshot or from operation are shown in a message box and
            // reported as false; a snapshot already pushed is kept, so Undo can still return to
            // the state before the failed operation.
            try
            {
                GlobalUndoManager.Instance.BeginOperation(description);
                operation();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'operazione: " + ex.Message, 
                    "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
