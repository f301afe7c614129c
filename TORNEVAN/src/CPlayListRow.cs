/*
 * Holds playlist data as strings. A PlayList pairs a PlayItem with an ArrayList of tunes: the
 * PlayItem's PlayNo serves as the playlist name, and its Volume is the playlist volume. PlayItem
 * also carries a blank time in two forms, text "MM:SS:mmm" and a count of tenths of a second, and
 * its two conversion methods rewrite each form from the other.
 */
using System;
using System.Collections;

namespace TORNEVAN
{
////////// PlayList Tune ////////////////////////
	class PlayList
	{
		PlayItem _plInfo;
		ArrayList _tunes;
		
		#region properties
		
		/// <summary>
		/// Name reads and writes PlayNo of the wrapped PlayItem, so the two are one value.
		/// </summary>
		public String Name
		{
			get { return _plInfo.PlayNo; }
			set { _plInfo.PlayNo = value; }
		}
		public String Volume
		{
			get { return _plInfo.Volume; }
			set { _plInfo.Volume = value; }
		}
		public ArrayList Tunes
		{
			get { return _tunes; }
			set { _tunes = value; }
		}
		
		#endregion
		
		#region constructors
		
		public PlayList()
		{
			_plInfo = new PlayItem(String.Empty, String.Empty);
			_tunes = new ArrayList();

		}
		public PlayList(String plName, String volume, ArrayList tunes)
		{
			_plInfo = new PlayItem(plName, volume);
			// new ArrayList(tunes) copies the list but not the tune objects, so later adds or
			// removes don't touch the caller's list while the tunes themselves stay shared.
			_tunes = new ArrayList(tunes);

		}
		public PlayList(String plName, String volume)
		{
			_plInfo = new PlayItem(plName, volume);
			_tunes = new ArrayList();

		}
		/// <summary>
		/// Builds a fresh PlayItem from name and volume only, and shallow-copies the tune list.
		/// </summary>
		public PlayList(PlayList obj)
		{
			_plInfo = new PlayItem(obj.Name, obj.Volume);
			_tunes = new ArrayList(obj.Tunes);
		}
		
		#endregion
		
		~PlayList()
		{
			_tunes = null;
			_plInfo = null;
		}
	}
////////// PlayList Tune ////////////////////////
	
    public class  PlayItem
	{
		String _pl;
		String _volume;
		String _blankTime;
		String _numBlankTime;
		
		#region properties
		
		public String BlankTime
		{
			get	{return _blankTime;}
			set	{_blankTime = value;}
		}
		
		
		public String PlayNo
		{
			get {return _pl;}
			set {_pl = value;}
		}
		public String Volume
		{
			get {return _volume;}
			set {_volume = value;}
		}
		public String NumBlankTime
		{
			get {return _numBlankTime;}
			set {_numBlankTime = value;}
		}

		#endregion
		
		#region constructors
		
		public PlayItem()
		{
			_pl = String.Empty;
            _volume = String.Empty;
			_blankTime = String.Empty;
        }
		public PlayItem(String pl, String vol)
		{
			_pl = pl;
			_volume = vol;
			_blankTime = String.Empty;
			_numBlankTime = String.Empty;
		}

		public PlayItem(String plNo, String vol, String blankTime)
		{
			_pl = plNo;
			_volume = vol;
			_blankTime = blankTime;
		}

		public PlayItem(String volume)
		{
			_pl = String.Empty;
			_volume = volume;
			_blankTime = String.Empty;
		}

		public PlayItem(PlayItem obj)
		{
			_pl = obj.PlayNo;
			_volume = obj.Volume;
			_blankTime = obj.BlankTime;
		}
		
		#endregion
		
		/// <summary>
		/// Parses BlankTime as minutes:seconds:milliseconds into tenths of a second, stored as
		/// text; null, empty or "0" give "0". Example "01:30:500": 1*600 + 30*10 + 500/100 = 905.
		/// </summary>
		public void CalculateNumBlankTime()
		{
			_numBlankTime = "0";
			
			if(_blankTime == null)
				return;
				if(_blankTime.Length == 0)
					return;
				if(_blankTime.CompareTo("0") == 0)
					return;
			
			String[] timeArray = _blankTime.Split(':');
			if (timeArray.Length == 0)
				return;

			// A non-numeric part makes Convert.ToInt32 throw before the final assignment, leaving
			// NumBlankTime at the "0" set above.
			int numBlankTime = 0;
			if(timeArray.Length >= 1)
				numBlankTime += Convert.ToInt32(timeArray[0]) * 600;
			if(timeArray.Length >= 2)
				numBlankTime += Convert.ToInt32(timeArray[1]) * 10;
			// Integer division drops milliseconds below 100, so "00:00:050" adds nothing.
			if(timeArray.Length >= 3)
				numBlankTime += Convert.ToInt32(timeArray[2])/100;

			_numBlankTime = Convert.ToString(numBlankTime);
		}
		
		/// <summary>
		/// Inverse of CalculateNumBlankTime: 905 gives Min 1, remainder 305, Sec 30, MSec 5*100 =
		/// 500, so "01:30:500"; null, empty, "0" or zero leave "00:00:000".
		/// </summary>
		public void ConvertNumToTimeformat()
		{
                       
			_blankTime  = "00:00:000";
			
			if(_numBlankTime == null)
						return;
			if(_numBlankTime.Length == 0 )
						return;
			if(_numBlankTime.CompareTo("0") == 0)
						return;

			int tenths = Convert.ToInt32(_numBlankTime);
			
			if(tenths == 0)
						return;
			
			int Min =tenths/600;
			tenths = tenths%600;
			int Sec = tenths/10;
			int MSec = (tenths%10)*100;
			
			// Pads minutes and seconds to two digits and milliseconds to three.
			_blankTime = String.Format("{0:00}:{1:00}:{2:000}", Min, Sec, MSec);
		}
	}
}
