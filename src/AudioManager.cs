/*
 * Plays named sounds through a fixed table of slots on one persistent object. Registering a name
 * with _SetData takes the first free slot, adds a new AudioSource component to this object and
 * loads the clip from Resources under "Audio/", and every later call finds the slot again by
 * comparing names. Stop and destroy calls choose slots by a list of names, by sound type, or all
 * at once, and the all-at-once path spares slots flagged at registration unless forced. Volume
 * fades run as coroutines, and st_IECoroutineControlINDEX records which slot the tracked fade
 * drives, so stop and destroy calls can cancel that fade before touching the slot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent sound player holding up to MAX_SOUND named slots, each owning its own AudioSource
/// added to this object. Only one volume fade is tracked (and cancelled) at a time, across all slots.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// One slot of the table. A slot is free while ASource is null, and its SoundName is then null
    /// as well, set so by the constructor or by RefreshAudioSource.
    /// </summary>
    private class SoundClass
    {
        public enumSoundType enSoundType;
        public string SoundName;
        public AudioSource ASource;
        /// <summary>
        /// When true, the stop-all and destroy-all paths skip this slot unless the caller forces
        /// them; calls by name or by sound type still reach it.
        /// </summary>
        public bool NotBatchControl;

        public SoundClass()
        {
            enSoundType = enumSoundType.NoType;
            SoundName = null;
            ASource = null;
            NotBatchControl = false;
        }
    }

    /// <summary>
    /// Slot count, and also the value of st_IECoroutineControlINDEX meaning no fade is tracked, so
    /// that index must be checked against MAX_SOUND before it indexes the array.
    /// </summary>
    private const int MAX_SOUND = 38;
    private static AudioManager AudioManagerInstance = null;

    public static AudioManager instance
    {
        get { return AudioManagerInstance; }
    }

    /// <summary>
    /// The fade coroutine most recently started and not yet cancelled; it stays set after the fade
    /// finishes on its own, until StopIE_Coroutine clears it.
    /// </summary>
    IEnumerator IE_Coroutine = null;

    private SoundClass[] C_SoundClass = new SoundClass[MAX_SOUND];
    /// <summary>
    /// Slot driven by IE_Coroutine, or MAX_SOUND when none is tracked; it is set together with
    /// IE_Coroutine and reset together with it in StopIE_Coroutine.
    /// </summary>
    private int st_IECoroutineControlINDEX = MAX_SOUND;

    void Awake()
    {
        // A second copy destroys its own GameObject and leaves the first instance and its slots in
        // place.
        if (AudioManagerInstance != null)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        AudioManagerInstance = this;

        // Every lookup reads a field of each entry without checking the entry for null, so all
        // entries are created here.
        for (int i = 0; i < MAX_SOUND; i++)
            C_SoundClass[i] = new SoundClass();
    }

    void OnApplicationQuit()
    {
        // A forced destroy frees every slot, including those exempt from batch control; after the
        // entries are nulled below, any method that reads a slot would hit a null entry.
        _Destroy(true);

        for (int i = 0; i < MAX_SOUND; i++)
            C_SoundClass[i] = null;
    }

    // すべてのサウンドを停止
    public void _ALLSoundStop()
    {
        // The literal true binds to the bool overload rather than the name list, so this is a
        // forced stop of every playing slot.
        _Stop(true);
    }

    // すべてのサウンドを破棄
    public void _ALLSoundDestroy()
    {
        // The literal true binds to the bool overload, so every registered slot is freed and none
        // is spared.
        _Destroy(true);
    }

    // サウンドデータをセットする関数
    // AudioListの中から、引数に指定したAudioListのインデックスを持つAudioClipを
    // サウンドを設定する関数を呼び出す
    // 引数
    //  SoundName           :   サウンド名
    //  enumSelectSoundType :   発音する環境音（SE、音楽、ボイス）のタイプ ※省略時：NoType
    //  BatchControl        :   呼び出し先で、一定条件下で機能を止めるか判断する
    //  AuVolume            :   音量
    //  LoopFlg             :   ループ再生させるか
    public void _SetData(string SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType
                                         , bool BatchControl = false, float AuVolume = 1, bool LoopFlg = true)
    {
        // The BatchControl argument is stored as NotBatchControl, so passing true keeps this sound
        // out of unforced stop-all and destroy-all calls.
        SetSoundData(SoundName, enumSelectSoundType, BatchControl, AuVolume, LoopFlg);
    }


    public void _ChgLoopFlg(string SoundName, bool bLoopFlg)
    {
        ChgSELoopFlg(SoundName, bLoopFlg);

    }

    // 再生する関数
    // 引数
    //  SoundName   : サウンド名
    public void _Play(string SoundName)
    {
        PlaySound(SoundName);
    }

    public void _PlayVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause = false)
    {
        PlaySoundVolume(SoundName, fMinVol, fMaxVol, fTime, bPause);
    }

    // 停止する関数
    // 引数
    //  SoundName           :   複数可能のサウンド名
    public void _Stop(params string[] SoundName)
    {
        StopSound(SoundName, enumSoundType.NoType, false);
    }
    // 停止する関数
    // 引数
    //  enumSelectSoundType :   AudioListのenVoiceType exp.VOICE_TO_MYSELF、SE、SE-GROUP001-NO01
    //  ForcedProcessFlg    :   呼び出す側がどんな状態であっても、強制的に処理を実行させるか判断する
    public void _Stop(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false)
    {
        string[] soundName = new string[0];
        StopSound(soundName, enumSelectSoundType, ForcedProcessFlg);
    }

    // 停止する関数
    // 引数
    //  ForcedProcessFlg    :   呼び出す側がどんな状態であっても、強制的に処理を実行させるか判断する
    public void _Stop(bool ForcedProcessFlg = false)
    {
        string[] soundName = new string[0];
        StopSound(soundName, enumSoundType.NoType, ForcedProcessFlg);
    }

    // 停止する関数
    // 引数
    //  SoundName       :   AudioListのenVoiceType exp.VOICE_TO_MYSELF、SE、SE-GROUP001-NO01
    //  StopTime        :   フェードアウト時間[秒]
    public void _StopEffect(string SoundName, float StopTime)
    {
        StopSoundEffect(SoundName, StopTime);
    }

    // 破棄する関数
    // 引数
    //  SoundName   : 複数可能のサウンド（スポット、メイン）名
    public void _Destroy(params string[] SoundName)
    {
        DestroySound(SoundName, enumSoundType.NoType, false);
    }

    // 破棄する関数
    // 引数
    //  enumSelectSoundType :   破棄するAudioListのタイプ
    //  ForcedProcessFlg    :   呼び出す側がどんな状態であっても、強制的に処理を実行させるか判断する
    public void _Destroy(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false)
    {
        string[] soundName = new string[0];
        DestroySound(soundName, enumSelectSoundType, ForcedProcessFlg);
    }

    // 破棄する関数
    // 引数
    //  ForcedProcessFlg    :   呼び出す側がどんな状態であっても、強制的に処理を実行させるか判断する
    public void _Destroy(bool ForcedProcessFlg = false)
    {
        string[] soundName = new string[0];
        DestroySound(soundName, enumSoundType.NoType, ForcedProcessFlg);
    }

    // 再生時間を返す関数
    // 引数
    //  SoundName   : サウンド名
    public float _ReturnSoundLength(string SoundName)
    {
        return ReturnSoundLength(SoundName);
    }

    // 音量を返す関数
    // 引数
    //  SoundName   : サウンド名
    public float _ReturnSoundVolume(string SoundName)
    {
        return ReturnSoundVolume(SoundName);
    }

    // AudioClipをロード＆返す関数
    // 引数
    //  SoundName   : サウンド名
    private AudioClip AudioClipLoadRetrun(string SoundName)
    {
        // The path is relative to a Resources folder, e.g. the name "bgm01" loads "Audio/bgm01"; a
        // missing asset, or one that is not an AudioClip, gives null.
        string LoadPath = "Audio/" + SoundName;
        AudioClip AClip = Resources.Load(LoadPath) as AudioClip;
        return AClip;
    }

    // サウンドデータをセットする関数
    // AudioListの中から、引数に指定したAudioListのインデックスを持つAudioClipを
    // サウンドを設定する
    // 引数
    //  SoundName           :   サウンド名
    //  enumSelectSoundType :   発音する環境音（SE、音楽、ボイス）のタイプ
    //  BatchControl        :   呼び出し先で、一定条件下で機能を止めるか判断する
    //  AuVolume            :   音量
    //  LoopFlg             :   ループ再生させるか
    private void SetSoundData(string SoundName, enumSoundType enumSelectSoundType, bool BatchControl
                                              , float AuVolume, bool LoopFlg)
    {
        // A name already held by a slot returns at once, so a repeat call changes neither volume
        // nor loop; a null name also returns here whenever some slot is free, because free slots
        // hold a null name.
        for (int iLen = 0; iLen < MAX_SOUND; iLen++)
        {
            // 設定したいサウンドがすでに登録不要確認
            if (SoundName == C_SoundClass[iLen].SoundName)
                return;
        }

        // The first slot without an AudioSource is taken; when all MAX_SOUND slots are in use, the
        // sound is not registered and nothing reports it.
        for (int iLen = 0; iLen < MAX_SOUND; iLen++)
        {
            // 新規サウンド登録
            if (null == C_SoundClass[iLen].ASource)
            {
                // サウンド名を設定
                C_SoundClass[iLen].SoundName = SoundName;

                // 一括管理コントロールの有効を設定
                C_SoundClass[iLen].NotBatchControl = BatchControl;

                // サウンドタイプ
                C_SoundClass[iLen].enSoundType = enumSelectSoundType;

                // AudioSource新規登録
                C_SoundClass[iLen].ASource = gameObject.AddComponent<AudioSource>();

                // 再生がされている場合は停止する
                C_SoundClass[iLen].ASource.Stop();

                // サウンドデータ設定
                C_SoundClass[iLen].ASource.clip = AudioClipLoadRetrun(SoundName);

                // サウンドボリューム設定
                C_SoundClass[iLen].ASource.volume = AuVolume;

                // ループ設定
                C_SoundClass[iLen].ASource.loop = LoopFlg;

                break;
            }
        }
    }

    private void ChgSELoopFlg(string SoundName, bool bLoopFlg)
    {
        Debug.Log("ChgSELoopFlg => " + SoundName);

        for (int iLen = 0; iLen < MAX_SOUND; iLen++)
        {
            if (SoundName == C_SoundClass[iLen].SoundName)
            {
                Debug.Log("SoundName => " + SoundName);
                Debug.Log("C_SoundClass[ Index ].SoundName => " + C_SoundClass[iLen].SoundName);
            
            }
        }
    }


    // 再生する関数
    // 引数
    //  SoundName   : サウンド名
    private void PlaySound(string SoundName)
    {
        // The slot with the matching name is restarted from the beginning; a slot whose clip
        // failed to load is passed over, so that sound stays silent.
        for (int iLen = 0; iLen < MAX_SOUND; iLen++)
        {
            if (SoundName == C_SoundClass[iLen].SoundName
                && null != C_SoundClass[iLen].ASource.clip)
            {
                // 再生がされている場合は停止する
                C_SoundClass[iLen].ASource.Stop();

                // 再生
                C_SoundClass[iLen].ASource.Play();
                break;
            }
        }
    }

    private void PlaySoundVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause)
    {
        for (int iLen = 0; iLen < MAX_SOUND; iLen++)
        {
            if (SoundName == C_SoundClass[iLen].SoundName
                && null != C_SoundClass[iLen].ASource.clip)
            {
                // Cancelling first means a fade running on another slot halts at whatever volume
                // it had reached.
                StopIE_Coroutine();
                IE_Coroutine    = IE_PlaySoundVolume(iLen, fMinVol, fMaxVol, fTime, bPause);
                st_IECoroutineControlINDEX  = iLen;
                StartCoroutine(IE_Coroutine);
                break;
            }
        }
    }

    /// <summary>
    /// Restarts the clip and moves the volume linearly from fMinVol to fMaxVol over fTime seconds
    /// of frame time. Example: min 0, max 1, fTime 2; after 0.5 s the volume is 0 + 0.5 * 1 / 2 =
    /// 0.25, and once the timer reaches 2 it is set to exactly 1.
    /// </summary>
    private IEnumerator IE_PlaySoundVolume(int Index, float fMinVol, float fMaxVol, float fTime, bool bPause)
    {
        C_SoundClass[Index].ASource.Stop();

        // With bPause true, the volume left from before is kept at the moment Play starts instead
        // of being set to fMinVol.
        if(bPause == false)
            C_SoundClass[Index].ASource.volume = fMinVol;


        C_SoundClass[Index].ASource.Play();

        float   fTimer      = 0.0f;
        float   fDiffVol    = fMaxVol - fMinVol;

        while( true )
        {
            fTimer          += Time.deltaTime;
            // This test comes before the division, so an fTime of 0 or less jumps straight to
            // fMaxVol without dividing by zero.
            if( fTime <= fTimer )
            {
                C_SoundClass[Index].ASource.volume = fMaxVol;
                yield return 0;
                break;
            }
            C_SoundClass[Index].ASource.volume = fMinVol + fTimer * fDiffVol / fTime;
            yield return 0;
        }

    }

    // 再生時間を返す関数
    // 引数
    //  SoundName   : サウンド名
    private float ReturnSoundLength(string SoundName)
    {
        // An empty name gives 0, and so does a name not registered or a slot without a clip, so a
        // return of 0 cannot tell these apart from a clip of zero length; the length is in
        // seconds.
        if (0 < SoundName.Length)
        {
            for (int iLen = 0; iLen < MAX_SOUND; iLen++)
            {
                if (null != C_SoundClass[iLen].ASource
                    && null != C_SoundClass[iLen].ASource.clip
                    && SoundName == C_SoundClass[iLen].SoundName)
                    return C_SoundClass[iLen].ASource.clip.length;
            }
        }
        return 0.0f;
    }

    // 音量を返す関数
    // 引数
    //  SoundName   : サウンド名
    private float ReturnSoundVolume(string SoundName)
    {
        // Returns the slot's current volume, which during a fade is the value the fade coroutine
        // last wrote; 0 also means not found.
        if (0 < SoundName.Length)
        {
            for (int iLen = 0; iLen < MAX_SOUND; iLen++)
            {
                if (null != C_SoundClass[iLen].ASource
                    && null != C_SoundClass[iLen].ASource.clip
                    && SoundName == C_SoundClass[iLen].SoundName)
                    return C_SoundClass[iLen].ASource.volume;
            }
        }
        return 0.0f;
    }

    // 停止する関数
    // 引数
    //  SoundName           :   サウンド名
    //  enumSelectSoundType :   AudioListのenVoiceType exp.VOICE_TO_MYSELF、SE、SE-GROUP001-NO01
    //  ForcedProcessFlg    :   呼び出す側がどんな状態であっても、強制的に処理を実行させるか判断する
    private void StopSound(string[] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType
                                             , bool ForcedProcessFlg = false)
    {
        // A non-empty name list takes priority and ignores both the type and the force flag; only
        // the all-sounds path reads ForcedProcessFlg.
        if (0 < SoundName.Length)
        {
            for (int iLen = 0; iLen < SoundName.Length; iLen++)
            {
                for (int iLen2 = 0; iLen2 < MAX_SOUND; iLen2++)
                {
                    if (null != C_SoundClass[iLen2].ASource
                        && null != C_SoundClass[iLen2].ASource.clip
                        && SoundName[iLen] == C_SoundClass[iLen2].SoundName)
                    {
                        // A fade on this slot is cancelled first, so it cannot go on writing
                        // volume to the stopped source.
                        if( iLen2 == st_IECoroutineControlINDEX )
                            StopIE_Coroutine();

                        C_SoundClass[iLen2].ASource.Stop();
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }
        else if (enumSoundType.NoType != enumSelectSoundType)
        {
            // The bound check guards against the MAX_SOUND sentinel before indexing; the fade is
            // cancelled only when its slot has the requested type.
            if( st_IECoroutineControlINDEX < MAX_SOUND
                && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType )
                StopIE_Coroutine();

            // Every playing slot of the type stops, whatever its NotBatchControl flag.
            for (int iLen = 0; iLen < MAX_SOUND; iLen++)
            {
                if (null != C_SoundClass[iLen].ASource
                    && enumSelectSoundType == C_SoundClass[iLen].enSoundType)
                {
                    if (C_SoundClass[iLen].ASource.isPlaying)
                        C_SoundClass[iLen].ASource.Stop();
                }
            }
        }
        else
        {
            // The tracked fade is cancelled in every case, even when its slot is one the loop
            // below spares.
            StopIE_Coroutine();

            for (int iLen = 0; iLen < MAX_SOUND; iLen++)
            {
                if (null != C_SoundClass[iLen].ASource
                    && true == C_SoundClass[iLen].ASource.isPlaying)
                {
                    // Example: a slot registered with BatchControl true keeps playing through
                    // _Stop(false) but stops through _Stop(true).
                    if (ForcedProcessFlg
                        || false == C_SoundClass[iLen].NotBatchControl)
                        C_SoundClass[iLen].ASource.Stop();
                }
            }
        }
    }
        // Soundエフェクト        
    private void StopSoundEffect(string SoundName, float StopTime)
    {

        for (int iLen = 0; iLen < MAX_SOUND; iLen++)
        {
            if (null != C_SoundClass[iLen].ASource
                && null != C_SoundClass[iLen].ASource.clip
                && SoundName == C_SoundClass[iLen].SoundName
                && C_SoundClass[iLen].ASource.isPlaying)
            {
                // Only a sound currently playing fades; otherwise nothing happens. A fade running
                // on another slot goes on to its end untracked, so its sound still stops.
                if (iLen == st_IECoroutineControlINDEX)
                    StopIE_Coroutine();
                // Tracking now points at this slot, so stopping or destroying it, or any
                // PlaySoundVolume call, cancels this fade-out.
                IE_Coroutine    = IE_StopSoundEffect(iLen, StopTime);
                st_IECoroutineControlINDEX  = iLen;
                StartCoroutine(IE_Coroutine);
                break;
            }
        }
    }
  
    public void _StopIE_Coroutine()
    {
        StopIE_Coroutine();
    }

    /// <summary>
    /// Does nothing when no fade is tracked; otherwise it stops the coroutine and resets the index
    /// to MAX_SOUND.
    /// </summary>
    private void StopIE_Coroutine()
    {
        if (null != IE_Coroutine)
        {
            StopCoroutine(IE_Coroutine);
            IE_Coroutine    = null;
            st_IECoroutineControlINDEX  = MAX_SOUND;
        }
    }

    /// <summary>
    /// Lowers the volume linearly to 0 over StopTime seconds, then stops the source and restores
    /// the starting volume so the next Play is at the usual level. Example: volume 0.8, StopTime 2;
    /// with 1.5 s left the volume is 1.5 * 0.8 / 2 = 0.6.
    /// </summary>
    private IEnumerator IE_StopSoundEffect(int Index, float StopTime)
    {

        float fStopTime =  StopTime;
        float fVol      = C_SoundClass[Index].ASource.volume;
        while (true)
        {


            fStopTime -= Time.deltaTime;
            // This test comes before the division, so a StopTime of 0 or less goes straight to
            // silence.
            if (fStopTime <= 0)
            {
                fStopTime = 0 ;
                C_SoundClass[Index].ASource.volume = fStopTime;

                yield return 0;
                break;
            }

            C_SoundClass[Index].ASource.volume = fStopTime * fVol / StopTime;
            yield return 0;

        }

        // A fade cancelled through StopIE_Coroutine never reaches these lines, so its source keeps
        // the lowered volume it had reached.
        C_SoundClass[Index].ASource.Stop();
        C_SoundClass[Index].ASource.volume  = fVol;
    }

    // 破棄する関数
    // 引数
    //  SoundName           :   AudioListのサウンド名
    //  enumSelectSoundType :   破棄するAudioListのタイプ
    //  ForcedProcessFlg    :   呼び出す側がどんな状態であっても、強制的に処理を実行させるか判断する
    private void DestroySound(string[] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType
                                                , bool ForcedProcessFlg = false)
    {
        // Slots are chosen the same three ways as in StopSound; the name path here needs only a
        // registered AudioSource, not a loaded clip.
        if (0 < SoundName.Length)
        {
            for (int iLen = 0; iLen < SoundName.Length; iLen++)
            {
                for (int iLen2 = 0; iLen2 < MAX_SOUND; iLen2++)
                {
                    if (null != C_SoundClass[iLen2].ASource
                        && SoundName[iLen] == C_SoundClass[iLen2].SoundName)
                    {
                        if (iLen2 == st_IECoroutineControlINDEX)
                            StopIE_Coroutine();

                        RefreshAudioSource(iLen2);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }
        else if (enumSoundType.NoType != enumSelectSoundType)
        {
            if( st_IECoroutineControlINDEX < MAX_SOUND
                && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType )
                StopIE_Coroutine();

            if (0 < C_SoundClass.Length)
            {
                for (int iLen = 0; iLen < MAX_SOUND; iLen++)
                {
                    if (null != C_SoundClass[iLen].ASource
                        && enumSelectSoundType == C_SoundClass[iLen].enSoundType)
                        RefreshAudioSource(iLen);
                }
            }
        }
        else
        {
            // As in StopSound, the tracked fade is cancelled even if its slot is spared below.
            StopIE_Coroutine();

            for (int iLen = 0; iLen < MAX_SOUND; iLen++)
            {
                if (null != C_SoundClass[iLen].ASource)
                {
                    if (ForcedProcessFlg
                        || false == C_SoundClass[iLen].NotBatchControl)
                        RefreshAudioSource(iLen);
                }
            }
        }

        // Runs after every path, even when no slot matched, so clips no longer held by any slot
        // can be released.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Frees a slot: stops it, clears its name and type, removes the AudioSource component and
    /// nulls ASource so SetSoundData can reuse the slot. NotBatchControl is left as it is until the
    /// next registration overwrites it.
    /// </summary>
    private void RefreshAudioSource(int Index)
    {
        if (Index < C_SoundClass.Length)
        {
            C_SoundClass[Index].ASource.Stop();
            C_SoundClass[Index].SoundName     = null;
            C_SoundClass[Index].enSoundType   = enumSoundType.NoType;

            Destroy(C_SoundClass[Index].ASource);
            C_SoundClass[Index].ASource.clip = null;

            Destroy(C_SoundClass[Index].ASource);

            C_SoundClass[Index].ASource       = null;
        }
    }
}
