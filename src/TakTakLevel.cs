using System.IO;
using UnityEngine;

/// <summary>
/// A level: its painting, its time scale and highlight time, its star scores and the sequences the
/// player repeats.
/// </summary>
[RequireComponent(typeof(InstrumentSequencePlayer))]
public class TakTakLevel : Level
{
    [SerializeField]
    private string backgroundPath = "textures/blank";
    [SerializeField]
    private float timeScale = 1f;
    [SerializeField]
    private float instrumentAreaHighlightTime = 0.5f;
    /// <summary>
    /// Scores needed for one, two and three stars, in rising order.
    /// </summary>
    [SerializeField]
    private int[] starScores;
    /// <summary>
    /// Resources paths of the sequence files, played in this order.
    /// </summary>
    [SerializeField]
    private string[] sequencePaths;
    private Texture2D backgroundTexture;
    private InstrumentSequence[] sequences;
    private InstrumentSequencePlayer player;

    public Texture2D BackgroundTexture
    {
        get
        {
            return backgroundTexture;
        }
    }

    public float TimeScale
    {
        get
        {
            return timeScale;
        }
    }

    public float InstrumentAreaHighlightTime
    {
        get
        {
            return instrumentAreaHighlightTime;
        }
    }

    public int[] StarScores
    {
        get
        {
            return starScores;
        }
    }

    public InstrumentSequence[] Sequences
    {
        get
        {
            return sequences;
        }
    }

    void Awake()
    {
        player = GetComponent<InstrumentSequencePlayer>();
        backgroundTexture = Resources.Load(backgroundPath) as Texture2D;
        sequences = new InstrumentSequence[sequencePaths.Length];
        for (var i = 0; i < sequences.Length; i++)
        {
            var asset = Resources.Load(sequencePaths[i]) as TextAsset;
            sequences[i] = ObjectXMLSerializer<InstrumentSequence>.Load(new MemoryStream(asset.bytes));
        }
    }

    /// <summary>
    /// Plays one sequence on the current stage's instrument; callback comes a second after its
    /// last note.
    /// </summary>
    public void PlaySequence(int index, System.Action callback)
    {
        player.StopSequence();
        player.Create(sequences[index], AppLogic.Instance.Game.CurrentStage.Instrument);
        player.OnSequenceFinished = callback;
        player.StartSequence();
    }

    public void PlayAllSequences(System.Action callback)
    {
        PlaySequencesFrom(0, callback);
    }

    private void PlaySequencesFrom(int index, System.Action callback)
    {
        if (index < sequences.Length)
        {
            PlaySequence(index, () => PlaySequencesFrom(index + 1, callback));
        }
        else if (callback != null)
        {
            callback();
        }
    }

    public void StopSequence()
    {
        player.StopSequence();
    }
}
