/*
 * Holds one storage position as plain data: a numeric ID, warehouse, room, shelf, place and
 * sub-place strings, and a combined location string, each exposed through a get/set property with
 * no validation.
 */
namespace ZALRONIX
{
    class StockLocation
    {
        /// <summary>
        /// The ID reads -99 rather than 0 until StockLocationID is assigned.
        /// </summary>
        long slID = -99;
        string warehouse = string.Empty;
        string whroom = string.Empty;
        string whshelf = string.Empty;
        string whplace = string.Empty;
        string whsubplace1 = string.Empty;
        /// <summary>
        /// Stored independently: setting the individual parts does not rebuild this combined
        /// string.
        /// </summary>
        string whjointlocationstring = string.Empty;

        public StockLocation()
        {
        }
        public long StockLocationID
        {
            get { return this.slID; }
            set { this.slID = value; }
        }
        public string Warehouse
        {
            get { return this.warehouse; }
            set { this.warehouse = value; }
        }
        public string Whroom
        {
            get { return this.whroom; }
            set { this.whroom = value; }
        }
        public string Whshelf
        {
            get { return this.whshelf; }
            set { this.whshelf = value; }
        }
        public string Whplace
        {
            get { return this.whplace; }
            set { this.whplace = value; }
        }
        public string Whsubplace1
        {
            get { return this.whsubplace1; }
            set { this.whsubplace1 = value; }
        }
        public string Whjointlocationstring
        {
            get { return this.whjointlocationstring; }
            set { this.whjointlocationstring = value; }
        }
    }
}
