/*
 * Picks random values for spawning, with memory between calls. getFrequent rolls a frequency band
 * and checks it against the Inspector-filled RandomSettings for the level, enforcing per-band
 * delays and spawn caps kept in HoldSettings. The GetRandomNumber overloads avoid returning the
 * previous value, either one shared last value or one per variable name, and some also limit runs
 * of repeats or force a required number. SequenceNext cycles through a range per name. All this
 * memory sits in static lists shared by every caller until RandomRest or the DeleteRandomEntry
 * methods clear it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class MyRandomSystem : MonoBehaviour {
	
	/// <summary>
	/// Set in Start and read by getFrequent, so getFrequent needs a started instance; a later
	/// instance's Start replaces it.
	/// </summary>
	public static MyRandomSystem Instance;

	void Start ()
	{
		Instance =this ;
	}

    /// <summary>
    /// Last result of the unnamed int overload, shared by all its callers; RandomRest leaves this
    /// and lastFlot unchanged.
    /// </summary>
    public static int lastVal;
    public static float lastFlot;

	/// <summary>
	/// One record per band and level, holding the next allowed time and the spawn count;
	/// getFrequent drops a band's records for other levels when it uses that band.
	/// </summary>
	public static List<strSettings> HoldSettings = new List<strSettings>();

	/// <summary>
	/// Per-name memory shared by the named int overloads and SequenceNext, so one name used by both
	/// mixes their states.
	/// </summary>
	public static List<strHoldRandomSettings> HoldRendomSettings = new List<strHoldRandomSettings>();
    /// <summary>
    /// Kept apart from the int list, so the same name can be used for a float and an int without
    /// clashing.
    /// </summary>
    public static List<strHoldRandomSettings> HoldRendomSettingsFloat = new List<strHoldRandomSettings>();
    public static List<clsFloatVAlues> FlotValues = new List<clsFloatVAlues>();
    /// <summary>
    /// Miss counters for the RequiredNo overload, keyed by number and name.
    /// </summary>
    public static List<clsRequiredNo> RequiredNoList = new List<clsRequiredNo>();
    

	/// <summary>
	/// Band rules per level; a band with no row for the level is accepted without limits.
	/// </summary>
	public List<clsRandomSettings> RandomSettings = new List<clsRandomSettings>();

	/// <summary>
	/// Tries made by the current getFrequent call; it is set back to 0 on every return.
	/// </summary>
	public static int LoopCount;
	/// <summary>
	/// Rolls 0..99 (the int Range excludes the top), maps the roll to a band and accepts it unless
	/// that band's rule for levlNo refuses it, in which case it rolls again. With MaxCanSpawn 2 and
	/// nextDelay 5, Often accepted at time 10 is blocked until 15 and accepted again at 16, then
	/// refused for the rest of the level.
	/// </summary>
	public static enumSpawnFrequent getFrequent (int  levlNo)
	{
		int val = UnityEngine.Random.Range(0,100);
		bool isFind = false;
		while(!isFind)
		{

			LoopCount ++;

			enumSpawnFrequent Sf = getFrequentRow (val);
			// On the 101st try the band just rolled is returned without checking or updating its
			// record.
			if(LoopCount >100)
			{
				LoopCount = 0;
				isFind = true;
				print ("Loop Count Hit");
				return Sf;
			}

			clsRandomSettings fv = Instance.RandomSettings.Find (m => m.requency == Sf && m.LevelNo == levlNo);
			if (fv != null)
			{


				if (HoldSettings.Exists (m => m.F == Sf && m.LevelNo == levlNo)) {
					// strSettings is a class, so the edits to ss below change the stored record.
					strSettings ss = HoldSettings.Find (m => m.F == Sf && m.LevelNo == levlNo);
					// -1 means no cap; with MaxCanSpawn 3, three spawns are accepted and the
					// fourth is refused.
					if(fv.MaxCanSpawn != -1 && fv.MaxCanSpawn <= ss.numberOfTimeSpawn)
					{
						val = UnityEngine.Random.Range(0,100);
						continue;
					}
					if (ss.nextSpawnTime > Time.time) {
						val = UnityEngine.Random.Range (0, 100);
						continue;
					} else {

						// Clears this band's records for other levels; ss matches levlNo, so it
						// stays.
						HoldSettings.RemoveAll (m => m.F == Sf && m.LevelNo != levlNo);
	
						ss.nextSpawnTime = Time.time + fv.nextDelay;
	
						ss.numberOfTimeSpawn++;
						ss.LevelNo = levlNo;
						isFind = true;
						LoopCount = 0;
	
						return Sf;
					}
				}  else {
					HoldSettings.RemoveAll (m => m.F == Sf && m.LevelNo != levlNo);
					
					// First use of the band on this level: its delay starts now and its count
					// becomes 1.
					strSettings ss = new strSettings ();
					ss.F = Sf;
					ss.nextSpawnTime = Time.time + @fv.nextDelay;
					ss.numberOfTimeSpawn ++;
					ss.LevelNo =levlNo;
					HoldSettings.Add (ss);

					isFind = true;
					LoopCount = 0;

					return Sf;
				}
			}


			else {
				isFind = true;
				LoopCount = 0;
				return Sf;
			}
		}

		return enumSpawnFrequent.VeryOften;
	}

	/// <summary>
	/// Maps a 0..99 roll to a band: 0-4 veryRare, 5-14 Rare, 15-29 Normal, 30-59 Often, 60+
	/// VeryOften.
	/// </summary>
	public static enumSpawnFrequent getFrequentRow(int val)
	{
		if(val < 5)
		{
			return enumSpawnFrequent.veryRare;
		}
		else if(val >= 5 && val < 15)
		{
			return enumSpawnFrequent.Rare;
		}
		else if(val >= 15 && val < 30)
		{
			return enumSpawnFrequent.Normal;
		}
		else if(val >=30 && val < 60)
		{
			return enumSpawnFrequent.Often;
		}
		else if(val >=60 )
		{
			return enumSpawnFrequent.VeryOften;
		}
		// Not reached: the branches above cover every int, negatives included.
		return enumSpawnFrequent.VeryOften;
	}

    /// <summary>
    /// Clears all per-name, per-band and required-number memory, so old delays, caps and counts
    /// stop applying.
    /// </summary>
    public static void RandomRest()
    {
        HoldSettings.Clear();
        HoldRendomSettings.Clear();
        FlotValues.Clear();
        HoldRendomSettingsFloat.Clear();
        RequiredNoList.Clear();
        LoopCount = 0;
    }
    /// <summary>
    /// Clearing the int list also resets SequenceNext positions, since they are stored there.
    /// </summary>
    public static void DeleteRandomEntryINT()
    {
        HoldRendomSettings.Clear();
    }

    public static void DeleteRandomEntryINT(string variableName)
    {
        HoldRendomSettings.RemoveAll(m => m.varibale == variableName);
    }
   
    public static void DeleteRandomEntryFloat(string variableName)
    {
        HoldRendomSettingsFloat.RemoveAll(m => m.varibale ==variableName);
    }
    public static void DeleteRandomEntryFloat()
    {
        HoldRendomSettingsFloat.Clear();
    }


	/// <summary>
	/// Returns a value in f..t-1, trying up to ten draws that differ from this overload's last
	/// result and taking the eleventh as it comes. With f 0, t 2 and last result 1, it returns 0
	/// unless ten draws in a row give 1. When f equals t it returns t without updating lastVal.
	/// </summary>
	public static int GetRandomNumber (int f , int t)
	{
        if (t == f)
        {
            return t;
        }

        bool isFind = false;
        int count = 0;
        while (!isFind)
        {
            int ran = UnityEngine.Random.Range(f, t);
            count++;
            if (count > 10)
            {
                isFind = true;
                lastVal = ran;
                return ran;
            }

            if (ran == lastVal)
            {
                continue ;
            }

            isFind = true ;
            lastVal = ran;
            return ran;
        }
		return 0;
	}

    /// <summary>
    /// Same rule for floats, but the float Range includes t and exact repeats are rare, so a redraw
    /// seldom happens.
    /// </summary>
    public static float  GetRandomNumber(float f, float t)
    {
        if (t == f)
        {
            return t;
        }
        bool isFind = false;
        int count = 0;
        while (!isFind)
        {
            float ran = UnityEngine.Random.Range(f, t);
            count++;
            if (count > 10)
            {
                isFind = true;
                lastFlot = ran;
                return ran;
            }
            if (ran == lastFlot)
            {
                continue;
            }
            isFind = true;
            lastFlot = ran;
            return ran;
        }
        return 0;
    }

    /// <summary>
    /// Steps through f..t-1 per name and wraps to f; e.g. f 2, t 5 gives 2 on the first call,
    /// then 3, 4, 2.
    /// </summary>
    public static int  SequenceNext(int f, int t,  string variabl)
    {
        if (f == t)
        {
            return f;

        }
        if (!HoldRendomSettings.Exists(m => m.varibale == variabl))
        {
            strHoldRandomSettings HoleN = new strHoldRandomSettings();
            HoleN.varibale = variabl;
            HoleN.lastValue = f;
            HoldRendomSettings.Add(HoleN);
        }
        else
        {
            strHoldRandomSettings HoleO = HoldRendomSettings.Find(m => m.varibale == variabl);
            int lastVal = HoleO.lastValue;
            lastVal ++;
            if (lastVal >= t)
            {
                HoleO.lastValue = f;
                return f;
            }
            HoleO.lastValue = lastVal;
            return lastVal;
        }

        
        // Reached only on the first call for a name, so that call yields f.
        return f;
    }

	/// <summary>
	/// The first call for a name returns its roll unchecked and stores it. Later calls redraw up to
	/// fifteen times for a value that differs from that name's last one, then accept the sixteenth.
	/// Names are independent, so rolling 3 for one name does not block 3 for another.
	/// </summary>
	public static int GetRandomNumber (int f, int t, string varibale)
	{
        if (f == t)
        {
            return t;
        }
		int ranNo = UnityEngine.Random.Range (f, t);

		if (!HoldRendomSettings.Exists (m => m.varibale == varibale)) {
			strHoldRandomSettings HoleN = new strHoldRandomSettings ();
			HoleN.varibale = varibale;
			HoleN.lastValue = ranNo;
			HoldRendomSettings.Add (HoleN);
			return ranNo;
		}
		else{
			strHoldRandomSettings HoleO = HoldRendomSettings.Find (m=>m.varibale == varibale);
			bool isFind = false;
            int count = 0;
			while(!isFind)
			{
				ranNo = UnityEngine.Random.Range (f, t);
                count++;
                if (count > 15)
                {
                    HoleO.lastValue = ranNo;                   
                    isFind = true;
                    return ranNo;
                }
				if(ranNo == HoleO.lastValue)
				{
					ranNo = UnityEngine.Random.Range (f, t);
					continue;
					
				}
				else{
					isFind = true;
					HoleO.lastValue = ranNo;
					return ranNo;
				}
			}
		}
		return f;
	}

    /// <summary>
    /// Float counterpart with the same fifteen-try rule, reading and writing Fvalue in the float
    /// list.
    /// </summary>
    public static float GetRandomNumber(float f, float t, string varibale)
    {
        if (f == t)
        {
            return t;
        }
        float ranNo = UnityEngine.Random.Range(f, t);

        if (!HoldRendomSettingsFloat.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings HoleN = new strHoldRandomSettings();
            HoleN.varibale = varibale;
            HoleN.Fvalue = ranNo;
            HoldRendomSettingsFloat.Add(HoleN);
            return ranNo;
        }
        else
        {
            strHoldRandomSettings HoleO = HoldRendomSettingsFloat.Find(m => m.varibale == varibale);
            bool isFind = false;
            int count = 0;
            while (!isFind)
            {
                ranNo = UnityEngine.Random.Range(f, t);
                count++;
                if (count > 15)
                {
                    HoleO.Fvalue = ranNo;
                    isFind = true;
                    return ranNo;
                }

                if (ranNo == HoleO.Fvalue)
                {
                    ranNo = UnityEngine.Random.Range(f, t);
                    continue;

                }
                else
                {
                    isFind = true;
                    HoleO.Fvalue = ranNo;
                    return ranNo;
                }
            }
        }
        return f;
    }

	/// <summary>
	/// Works like the named overload but lets the last value repeat in a run, with Count holding
	/// the run length. With ContinuesNoTime 1: 3 (Count 1), then 3 again is allowed (Count 2), a
	/// third 3 is refused and redrawn, and a 4 zeroes Count and starts a new run at 1.
	/// </summary>
	public static int GetRandomNumber (int f, int t, int ContinuesNoTime, string varibale)
	{
        if (f == t)
        {
            return t;
        }
		int ranNo = UnityEngine.Random.Range (f, t);

		if (!HoldRendomSettings.Exists (m => m.varibale == varibale)) {
			strHoldRandomSettings HoleN = new strHoldRandomSettings ();
			HoleN.varibale = varibale;
			HoleN.lastValue = ranNo;
			HoleN.Count ++;
			HoldRendomSettings.Add (HoleN);
			return ranNo;
		}
		else{
			strHoldRandomSettings HoleO = HoldRendomSettings.Find (m=>m.varibale == varibale);
			bool isFind = false;
            int count = 0;
			while(!isFind)
			{
				ranNo = UnityEngine.Random.Range (f, t);                
                count++;
                // After ten draws the value is forced in; lastValue is updated but Count is left
                // as it was.
                if (count > 10)
                {
                    HoleO.lastValue = ranNo;
                    isFind = true;
                    return ranNo;
                }

				if(ranNo == HoleO.lastValue)
				{
					// Count is the number of picks in a row of the last value, so it may repeat
					// until it has come ContinuesNoTime+1 times.
					if(HoleO.Count <= ContinuesNoTime)
					{
						isFind = true ;
						HoleO.Count ++;

						HoldRendomSettings.Where(m=>m.lastValue != ranNo && m.varibale == varibale).ToList().ForEach(m=>m.Count = 0);

						return ranNo;
					}
					else
					{
						ranNo = UnityEngine.Random.Range (f, t);
					}
					
				}
				else{

					isFind = true;
					// Zeroes Count on this name's record while it still holds the old value, so
					// the increment below starts the new run at 1.
					HoldRendomSettings.Where(m=>m.lastValue != ranNo && m.varibale == varibale).ToList().ForEach(m=>m.Count = 0);
					HoleO.lastValue = ranNo;
					HoleO.Count ++;
					return ranNo;
				}
			}
		}
		return f;
	}

    /// <summary>
    /// Counts the calls since RequiredNo last came up for a name; the record is removed when
    /// RequiredNo comes up or is forced.
    /// </summary>
    public class clsRequiredNo
    {
        public int Number;
        public int SpawnCount;
        public string variableName = string.Empty;
    }

    /// <summary>
    /// Adds to the run-limited overload a guarantee that RequiredNo appears within a gap. With
    /// withIn 3 and RequiredNo 5, three calls without a 5 raise SpawnCount to 3, and the fourth
    /// call returns 5 and drops the counter. A 5 rolled naturally also drops it, so the count
    /// starts again.
    /// </summary>
    public static int GetRandomNumber(int f, int t, int ContinuesNoTime, string varibale, int RequiredNo, int withIn)
    {
        if (f == t)
        {
            return t;
        }
        int ranNo = UnityEngine.Random.Range(f, t);

        // The check uses this first roll, so a RequiredNo that the repeat limit later redraws
        // still counts as seen.
        if (ranNo == RequiredNo)
        {
            RequiredNoList.RemoveAll(m => m.Number == RequiredNo && m.variableName == varibale);
        }
        else if (RequiredNoList.Exists(m => m.Number == RequiredNo && m.variableName == varibale))
        {
            clsRequiredNo ss = RequiredNoList.Find(m => m.Number == RequiredNo && m.variableName == varibale);
            if (ss.SpawnCount >= withIn)
            {
                // RequiredNo is returned as given even outside f..t-1. The name's lastValue is not
                // updated; only its run Count is zeroed when the stored value differs.
                ranNo = RequiredNo;
                RequiredNoList.Remove(ss);

                HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().ForEach(m => m.Count = 0);
                return ranNo;
            }
            ss.SpawnCount++;
        }
        else
        {
            clsRequiredNo ss = new clsRequiredNo();
            ss.Number = RequiredNo;
            ss.variableName = varibale;
            ss.SpawnCount = 1;
            RequiredNoList.Add(ss);
        }

       



        // The roll above drives the RequiredNo bookkeeping and is the first candidate for an
        // existing name; it is rerolled only when the repeat limit refuses it.
        if (!HoldRendomSettings.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings HoleN = new strHoldRandomSettings();
            HoleN.varibale = varibale;
            HoleN.lastValue = ranNo;
            HoleN.Count++;
            HoldRendomSettings.Add(HoleN);
            return ranNo;
        }
        else
        {
            strHoldRandomSettings HoleO = HoldRendomSettings.Find(m => m.varibale == varibale);
            bool isFind = false;
            int count = 0;
            while (!isFind)
            {
                if (count > 0)
                    ranNo = UnityEngine.Random.Range(f, t);
                count++;
                if (count > 10)
                {
                    HoleO.lastValue = ranNo;
                    isFind = true;
                    return ranNo;
                }

                if (ranNo == HoleO.lastValue)
                {
                    if (HoleO.Count <= ContinuesNoTime)
                    {
                        isFind = true;
                        HoleO.Count++;

                        HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().ForEach(m => m.Count = 0);

                        return ranNo;
                    }
                    else
                    {
                        ranNo = UnityEngine.Random.Range(f, t);
                    }

                }
                else
                {
                    isFind = true;
                    HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().ForEach(m => m.Count = 0);
                    HoleO.lastValue = ranNo;
                    HoleO.Count++;
                    return ranNo;
                }
            }
        }
        return f;
    }

    /// <summary>
    /// Float form of the run-limited overload, using Fvalue and the float list; exact repeats are
    /// rare, so the limit seldom applies.
    /// </summary>
    public static float GetRandomNumber(float f, float t, int ContinuesNoTime, string varibale)
    {
        if (f == t)
        {
            return t;
        }
        float ranNo = UnityEngine.Random.Range(f, t);

        if (!HoldRendomSettingsFloat.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings HoleN = new strHoldRandomSettings();
            HoleN.varibale = varibale;
            HoleN.Fvalue = ranNo;
            HoleN.Count++;
            HoldRendomSettingsFloat.Add(HoleN);
            return ranNo;
        }
        else
        {
            strHoldRandomSettings HoleO = HoldRendomSettingsFloat.Find(m => m.varibale == varibale);
            bool isFind = false;
            int count = 0;
            while (!isFind)
            {
                ranNo = UnityEngine.Random.Range(f, t);
                count++;
                if (count > 10)
                {
                    HoleO.Fvalue = ranNo;
                    isFind = true;
                    return ranNo;
                }

                if (ranNo == HoleO.Fvalue)
                {
                    if (HoleO.Count <= ContinuesNoTime)
                    {
                        isFind = true;
                        HoleO.Count++;

                        HoldRendomSettingsFloat.Where(m => m.Fvalue != ranNo && m.varibale == varibale).ToList().ForEach(m => m.Count = 0);

                        return ranNo;
                    }
                    else
                    {
                        ranNo = UnityEngine.Random.Range(f, t);
                    }


                }
                else
                {

                    isFind = true;
                    HoldRendomSettingsFloat.Where(m => m.Fvalue != ranNo && m.varibale == varibale).ToList().ForEach(m => m.Count = 0);
                    HoleO.Fvalue = ranNo;
                    HoleO.Count++;
                    return ranNo;
                }
            }
        }
        return f;
    }


    public class clsFloatVAlues
    {
        public string varibaleName = string.Empty;
        public float val;
    }

    /// <summary>
    /// Stores val under the name, replacing any earlier value.
    /// </summary>
    public static void setFlotValue(float val, string varibaleName)
    {
       clsFloatVAlues cfv = FlotValues.Find(m => m.varibaleName == varibaleName);
       if (cfv == null)
       {
           cfv = new clsFloatVAlues();
           cfv.varibaleName = varibaleName;
           cfv.val = val;;
           FlotValues.Add(cfv);
       }
       else
       {
           cfv.val = val;
       }
    }
    /// <summary>
    /// Returns 0 for an unknown name, which looks the same as a stored 0.
    /// </summary>
    public static float getFloatValue(string VariableName)
    {
        clsFloatVAlues  cfv = FlotValues.Find(m => m.varibaleName == VariableName);
        if (cfv == null)
        {
            return 0;
        }
        else
        {
            return cfv.val;
        }

    }
    #region Classes

    /// <summary>
    /// Per-name state: lastValue for the int overloads and SequenceNext, Fvalue for floats, and
    /// Count for the current run. It is a class, so records found in the lists are edited in place.
    /// </summary>
    public class strHoldRandomSettings
	{
		public int lastValue;
        public int Count;
        public string varibale = string.Empty;
        public float Fvalue;
	}

	public class strSettings
	{
		public enumSpawnFrequent F;
		public float nextSpawnTime;
		public int numberOfTimeSpawn;
		public int LevelNo;
	}
    #endregion
}

/// <summary>
/// Serializable, so Unity can show RandomSettings in the Inspector. nextDelay is the number of
/// seconds of Time.time between accepted uses of the band.
/// </summary>
[Serializable]
public class clsRandomSettings
{
    public enumSpawnFrequent requency;
    public float nextDelay;
    public int MaxCanSpawn = -1;
    public int LevelNo;
    public float Fvalue;
}
