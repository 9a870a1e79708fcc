/*
 * An XML-serializable list of instrument notes, written as a "sequence" root that holds
 * "notes"/"note" elements. The notes are kept in a plain array, which is the form both
 * XmlSerializer and Unity serialization read and write.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Instrument sequence.
/// </summary>
[System.Serializable]
[XmlRoot("sequence", Namespace = "")]
public class InstrumentSequence
{
    [SerializeField]
    private InstrumentNote[] noteSequence;

    [XmlArray("notes")]
    [XmlArrayItem("note", typeof(InstrumentNote))]
    public InstrumentNote[] NoteSequence
    {
        get
        {
            return noteSequence;
        }
        set
        {
            noteSequence = value;
        }
    }

    /// <summary>
    /// Each call allocates a new array one element longer, copies the existing notes and puts the
    /// new note last. A null or empty array becomes a one-element array, so adding n notes copies
    /// O(n²) elements in total.
    /// </summary>
    public void AddNote(InstrumentNote note)
    {
        InstrumentNote[] newNotes;
        if(noteSequence != null && noteSequence.Length > 0)
        {
            newNotes = new InstrumentNote[noteSequence.Length+1];
            System.Array.Copy(noteSequence, newNotes, noteSequence.Length);
        }
        else
        {
            newNotes = new InstrumentNote[1];
        }

        // Assign the new note
        newNotes[newNotes.Length-1] = note;
        noteSequence = newNotes;
    }
}
