/*
 * Holds one stock article's record: database id, active flag, creation and change stamps, number,
 * EanGtin, name, description, stock amount, stock place, weights, measures and stock thresholds.
 * The constructor overloads each fill a different subset of these properties, and whatever an
 * overload does not set keeps its default: null strings, zero numbers and DateTime.MinValue. The
 * two overloads that take length, width and height derive the volume themselves. Booking changes
 * the stock amount in place, and the two static dictionaries are single shared instances for the
 * whole program.
 */
using System;
using System.Collections.Generic;

namespace ZALRONIX {
	class Article {
		/// <summary>
		/// Leaves every property at its default, so callers fill the object through the setters
		/// afterwards.
		/// </summary>
		public Article() { }

		/// <summary>
		/// Stock place, weights, measures and thresholds stay at their defaults here.
		/// </summary>
		public Article(long dbnr, string isactive, DateTime created, string createdby, DateTime modified, string modifiedby, long number, string eangtin, string name, string description, int amount) {
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Modified = modified;
			ModifiedBy = modifiedby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
		}

		//with stock place
		public Article(long dbnr, string isactive, DateTime created, string createdby, DateTime modified, string modifiedby, long number, string eangtin, string name, string description, int amount, string stockPlace) {
			// This is the same as the overload above, plus the stock place.
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Modified = modified;
			ModifiedBy = modifiedby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
			StockPlace = stockPlace;
		}

		//no modified and no modifiedby (no needed for Insert new article)
		public Article(long dbnr, string isactive, DateTime created, string createdby, long number, string eangtin, string name, string description, int amount) {
			// Modified keeps DateTime.MinValue and ModifiedBy stays null, because this overload
			// never assigns them.
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
		}

		//no modified and no modifiedby (no needed for Insert new article), with stock place
		public Article(long dbnr, string isactive, DateTime created, string createdby, long number, string eangtin, string name, string description, int amount, string stockPlace) {
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
			StockPlace = stockPlace;
		}

		//constructor with article weights
		public Article(long dbnr, string isactive, DateTime created, string createdby, DateTime modified, string modifiedby, long number, string eangtin,
											string name, string description, int amount, string stockPlace, double articleWeightNet, double articleWeightGross, double articleWeightTara) {
			// The three weights are stored exactly as given; no one of them is computed from the
			// others.
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Modified = modified;
			ModifiedBy = modifiedby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
			StockPlace = stockPlace;
			ArticleWeightNet = articleWeightNet;
			ArticleWeightGross = articleWeightGross;
			ArticleWeightTara = articleWeightTara;
		}

		//constructor with article measurements
		public Article(long dbnr, string isactive, DateTime created, string createdby, DateTime modified, string modifiedby, long number, string eangtin, string name,
											string description, int amount, string stockPlace, double articleLength, double articleWidth, double articleHeight, string articleMeasureUnit) {
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Modified = modified;
			ModifiedBy = modifiedby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
			StockPlace = stockPlace;
			ArticleLength = articleLength;
			ArticleWidth = articleWidth;
			ArticleHeight = articleHeight;
			// Volume is derived here rather than passed in: length 2, width 3 and height 4 give
			// 24, in cubic ArticleMeasureUnit. If an exception is raised, it is logged and the
			// volume falls back to 0.0.
			try {
				ArticleVolume = articleLength * articleWidth * articleHeight;
			}
			catch (Exception ex) {
				Log.Write(Log.Level.Error, ex.Message, "Article Volume calculation failed in Article.cs");
				ArticleVolume = 0.0;
			}
			ArticleMeasureUnit = articleMeasureUnit;
		}

		//constructor with all article data
		public Article(long dbnr, string isactive, DateTime created, string createdby, DateTime modified, string modifiedby, long number, string eangtin, string name, string description,
							int amount, string stockPlace, double articleWeightNet, double articleWeightGross, double articleWeightTara, double articleLength, double articleWidth, double articleHeight,
							double articleVolume, string articleMeasureUnit, int articleAmountWarn, int articleReorderLvl) {
			DbId = dbnr;
			IsActive = isactive;
			Created = created;
			CreatedBy = createdby;
			Modified = modified;
			ModifiedBy = modifiedby;
			Number = number;
			EanGtin = eangtin;
			Name = name;
			Description = description;
			Amount = amount;
			StockPlace = stockPlace;
			ArticleWeightNet = articleWeightNet;
			ArticleWeightGross = articleWeightGross;
			ArticleWeightTara = articleWeightTara;
			ArticleLength = articleLength;
			ArticleWidth = articleWidth;
			ArticleHeight = articleHeight;
			// Volume is set from the three measures in the same way as in the measurement-only
			// overload, for example 2 × 3 × 4 = 24, with the same 0.0 fallback.
			try {
				ArticleVolume = articleLength * articleWidth * articleHeight;
			}
			catch (Exception ex) {
				Log.Write(Log.Level.Error, ex.Message, "Article Volume calculation failed in Article.cs");
				ArticleVolume = 0.0;
			}
			ArticleMeasureUnit = articleMeasureUnit;
			// Both thresholds are stored as given; nothing in this class compares them with
			// Amount.
			ArticleAmountWarning = articleAmountWarn;
			ArticleAmountReorderLevel = articleReorderLvl;
		}

	/// <summary>
	/// Static, so a single dictionary keyed by long is shared program-wide; this class neither
	/// fills nor reads it.
	/// </summary>
	public static Dictionary<long, string> shortArticleList = new Dictionary<long, string>();

		//adds the booked amount to the article's stock amount
		public void Booking(int amount) {
			// Positive amounts raise the stock and negative ones lower it: Amount 10 with
			// Booking(-3) gives 7. The result is not held at zero or above.
			Amount = Amount + amount;
		}

		/// <summary>
		/// Static, so a single collection of Article objects keyed by long is shared by every
		/// caller.
		/// </summary>
		public static Dictionary<long, Article> ArtCol = new Dictionary<long, Article>();

		public long DbId { get; set; }
		/// <summary>
		/// This is a string rather than a bool, so its meaning depends on the stored text.
		/// </summary>
		public string IsActive { get; set; }
		public DateTime Created { get; set; }
		public string CreatedBy { get; set; }
		/// <summary>
		/// This is DateTime.MinValue whenever it was built by an overload without change stamps.
		/// </summary>
		public DateTime Modified { get; set; }
		public string ModifiedBy { get; set; }
		public long Number { get; set; }
		public string EanGtin { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public int Amount { get; set; }
		public string StockPlace { get; set; }
		public double ArticleWeightNet { get; set; }
		public double ArticleWeightGross { get; set; }
		public double ArticleWeightTara { get; set; }
		public double ArticleLength { get; set; }
		public double ArticleWidth { get; set; }
		public double ArticleHeight { get; set; }
		public double ArticleVolume { get; set; }
		public string ArticleMeasureUnit { get; set; }
		public int ArticleAmountWarning { get; set; }
		public int ArticleAmountReorderLevel { get; set; }
	}
}
