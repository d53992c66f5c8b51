/*
 * Checks that the measurement constructor derives the volume and that a booking raises the stock.
 */
using System;
using Xunit;

namespace ZALRONIX.Tests
{
    public class ArticleTests
    {
        [Fact]
        public void MeasurementConstructorComputesTheVolume()
        {
            // Measurements 2.0 × 3.0 × 4.0 give 24.0.
            Article article = new Article(1, "yes", DateTime.Now, "wmsadmin", DateTime.Now, "wmsadmin", 1001, "4006381333931", "Box", "Small box", 5, "A-01", 2.0, 3.0, 4.0, "m");

            Assert.Equal(24.0, article.ArticleVolume);
        }

        [Fact]
        public void BookingAddsToTheStock()
        {
            Article article = new Article(1, "yes", DateTime.Now, "wmsadmin", 1001, "", "Box", "Small box", 5);

            // Starting stock 5 plus a booking of 7 gives 12.
            article.Booking(7);

            Assert.Equal(12, article.Amount);
        }
    }
}
