/*
 * Generates random A/B test statistics for one site. For each of the site's tests, Generate sets
 * the test's open period to the given range and saves it. It then removes analytics data in that
 * range whose statistics code contains the test name, and logs daily visit and conversion hits for
 * every variant. Random values are drawn in three layers that share one Random instance: TestData
 * picks test-wide averages, VariantData picks per-variant averages around those, and Generate
 * picks each day's numbers around the variant averages. Conversion counts come from that day's
 * visit counts multiplied by a percentage rate. Three sample conversions are looked up or created
 * once per call and reused for every test, variant and day.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMS.DataEngine;
using CMS.SiteProvider;
using CMS.WebAnalytics;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Generator of AB test statistics data.
    /// </summary>
    internal sealed class ABTestDataGenerator
    {
        /// <summary>
        /// Conversion rates are percentages, and Random.Next excludes its upper bound, so test-wide
        /// first-visit rates fall between 12 and 20.
        /// </summary>
        private const int CONVERSION_RATE_LOWER = 12;
        private const int CONVERSION_RATE_UPPER = 21;

        /// <summary>
        /// Test-wide first visits per day are drawn from 35 to 39, since the upper bound is
        /// exclusive.
        /// </summary>
        private const int VISITORS_PER_DAY_LOWER = 35;
        private const int VISITORS_PER_DAY_UPPER = 40;

        /// <summary>
        /// Return visits are 3 to 6 times the first-visit average, upper bound exclusive; for
        /// example, 37 first visits give 111 to 221.
        /// </summary>
        private const int VISITS_PER_VISITOR_LOWER = 3;
        private const int VISITS_PER_VISITOR_UPPER = 6;

        /// <summary>
        /// Hit value for one conversion on one day, drawn from 20 to 39; a logged conversion's
        /// Value is its count times this number.
        /// </summary>
        private const int HITS_VALUE_LOWER = 20;
        private const int HITS_VALUE_UPPER = 40;


        #region "Variables"

        private readonly SiteInfo mSite;
        /// <summary>
        /// Passed on to every TestData and VariantData created here, so all draws come from one
        /// sequence.
        /// </summary>
        private readonly Random mRandom = new Random();

        #endregion


        #region "Constructors"

        public ABTestDataGenerator(SiteInfo site)
        {
            mSite = site;
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Performs generation of statistics data for AB tests of the site
        /// </summary>
        public void Generate(DateTime from, DateTime to)
        {
            var abTests = ABCachedObjects.GetTests().Where(t => t.ABTestSiteID == mSite.SiteID).ToList();
            // For site without any AB test we do not have to generate
            // statistics at all
            if (!abTests.Any())
            {
                // Returning here also skips looking up or creating the sample conversions below.
                return;
            }

            // ToList runs the iterator once, so each sample conversion is fetched or created a
            // single time instead of on every pass of the inner loops.
            var conversionInfos = GetSampleConversionInfos().ToList();

            foreach (var abTestInfo in abTests)
            {
                // Every test gets an open period equal to the generated range, and SetABTestInfo
                // then saves the change.
                abTestInfo.ABTestOpenFrom = from;
                abTestInfo.ABTestOpenTo = to;

                ABTestInfoProvider.SetABTestInfo(abTestInfo);

                // The LIKE pattern matches statistics codes of the form type;testName;variant, as
                // built by LogVisitHit and LogConversionHit, so this test's earlier hits in the
                // range are removed before new ones are written.
                StatisticsInfoProvider.RemoveAnalyticsData(from, to, mSite.SiteID, string.Format("StatisticsCode LIKE '%;{0};%'",
                    SqlHelper.EscapeQuotes(abTestInfo.ABTestName)));

                // New test-wide averages are drawn per test, so different tests get different
                // traffic levels.
                var testData = new TestData(mRandom);

                var variants = ABCachedObjects.GetVariants(abTestInfo);

                foreach (var variantInfo in variants)
                {
                    // Each variant draws its own averages near the test's, so variants of one test
                    // get similar but unequal numbers.
                    var variantData = new VariantData(testData);

                    // Both ends are inclusive with one-day steps, so a "to" three days after
                    // "from" gives four logged days. When from is later than to, no hits are
                    // logged, though the test was still saved and its old data removed.
                    for (var logTime = from; logTime <= to; logTime = logTime.AddDays(1))
                    {
                        // Visit counts are drawn once per day and shared by all three conversion
                        // types below.
                        int visitFirstCount = GetVisits(variantData.VisitFirstApprox, variantData.VisitFirstDeviation);
                        LogVisitHit("abvisitfirst", abTestInfo, variantInfo, visitFirstCount, logTime);

                        int visitReturnCount = GetVisits(variantData.VisitReturnApprox, variantData.VisitReturnDeviation);
                        LogVisitHit("abvisitreturn", abTestInfo, variantInfo, visitReturnCount, logTime);

                        foreach (var conversionInfo in conversionInfos)
                        {
                            // One value per conversion per day, used for the first, recurring and
                            // every-visit hits alike.
                            int conversionHitValue = mRandom.Next(HITS_VALUE_LOWER, HITS_VALUE_UPPER);

                            double conversionFirstRate = GetConversionRate(variantData.ConversionFirstRateApprox, variantData.ConversionFirstRateDeviation);
                            // First-visit conversions come from first visits only, recurring ones
                            // from return visits, and every-visit ones from the sum of both.
                            int conversionFirstCount = GetConversionCount(visitFirstCount, conversionFirstRate);
                            LogConversionHit("absessionconversionfirst", abTestInfo, variantInfo, conversionInfo, conversionFirstCount,
                                conversionHitValue, logTime);

                            double conversionRecurringRate = GetConversionRate(variantData.ConversionRecurringRateApprox, variantData.ConversionRecurringRateDeviation);
                            int conversionRecurringCount = GetConversionCount(visitReturnCount, conversionRecurringRate);
                            LogConversionHit("absessionconversionrecurring", abTestInfo, variantInfo, conversionInfo, conversionRecurringCount,
                                conversionHitValue, logTime);

                            double conversionEveryRate = GetConversionRate(variantData.ConversionEveryRateApprox, variantData.ConversionEveryRateDeviation);
                            int conversionEveryCount = GetConversionCount(visitFirstCount + visitReturnCount, conversionEveryRate);
                            LogConversionHit("abconversion", abTestInfo, variantInfo, conversionInfo, conversionEveryCount,
                                conversionHitValue, logTime);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The code names are fixed, and each lookup runs lazily as the sequence is enumerated.
        /// </summary>
        private IEnumerable<ConversionInfo> GetSampleConversionInfos()
        {
            yield return GetOrSetConversionInfo("Registration", "Registration");
            yield return GetOrSetConversionInfo("Newsletter subscription", "NewsletterSubscription");
            yield return GetOrSetConversionInfo("Order confirmation", "OrderConfirmation");
        }


        /// <summary>
        /// Finds the conversion with this code name on the site, and creates and saves it when
        /// missing, so repeated runs reuse existing conversions.
        /// </summary>
        private ConversionInfo GetOrSetConversionInfo(string displayName, string codeName)
        {
            ConversionInfo conversionInfo = ConversionInfoProvider.GetConversions().OnSite(mSite.SiteID).WhereEquals("ConversionName", codeName).FirstOrDefault();
            if (conversionInfo == null)
            {
                conversionInfo = new ConversionInfo()
                {
                    ConversionDisplayName = displayName,
                    ConversionName = codeName,
                    ConversionSiteID = mSite.SiteID
                };

                ConversionInfoProvider.SetConversionInfo(conversionInfo);
            }

            return conversionInfo;
        }

        private void LogConversionHit(string conversionType, ABTestInfo test, ABVariantInfo variant, ConversionInfo conversion,
            int conversionFirstCount, int hitsValue, DateTime logTime)
        {
            // Same code layout as visit hits, but ObjectName here is the conversion's code name
            // rather than the variant path.
            string statisticsCode = conversionType + ";" + test.ABTestName + ";" + variant.ABVariantName;
            HitLogProcessor.SaveLogToDatabase(new LogRecord
            {
                CodeName = statisticsCode,
                Hits = conversionFirstCount,
                Value = conversionFirstCount * hitsValue,
                LogTime = logTime,
                ObjectName = conversion.ConversionName,
                SiteName = mSite.SiteName,
                Culture = "en-US"
            });
        }

        private void LogVisitHit(string visitType, ABTestInfo test, ABVariantInfo variant, int visits, DateTime logTime)
        {
            // The code is the visit type, test name and variant name joined by semicolons; these
            // records carry Hits but no Value.
            string variantLogEventName = visitType + ";" + test.ABTestName + ";" + variant.ABVariantName;
            HitLogProcessor.SaveLogToDatabase(new LogRecord
            {
                CodeName = variantLogEventName,
                Hits = visits,
                LogTime = logTime,
                ObjectName = variant.ABVariantPath,
                SiteName = mSite.SiteName,
                Culture = "en-US"
            });
        }

        private int GetVisits(int visitsApprox, int visitsDeviation)
        {
            // The upper bound is exclusive, so an average of 38 with deviation 3 gives 35 to 40.
            return mRandom.Next(visitsApprox - visitsDeviation, visitsApprox + visitsDeviation);
        }

        private double GetConversionRate(double conversionRateApprox, double conversionRateDeviation)
        {
            double lower = conversionRateApprox - conversionRateDeviation;
            double upper = conversionRateApprox + conversionRateDeviation;

            // Uniform in the range from approx minus deviation up to just under approx plus
            // deviation; for example, 16 with deviation 2 yields 14 up to just under 18.
            return lower + (upper - lower) * mRandom.NextDouble();
        }

        private int GetConversionCount(int visitCount, double conversionRate)
        {
            // The rate is a percentage and the cast truncates, so 150 visits at 14.5 give 21.75,
            // logged as 21.
            return (int)(visitCount * conversionRate / 100);
        }

        #endregion


        #region "Private data generating containers"

        /// <summary>
        /// Random data container for AB test scope.
        /// </summary>
        private class TestData
        {
            public int VisitFirstApprox { get; private set; }
            public int VisitFirstDeviation { get; private set; }

            public int VisitReturnApprox { get; private set; }
            public int VisitReturnDeviation { get; private set; }

            public double ConversionFirstRateApprox { get; private set; }
            public double ConversionFirstRateDeviation { get; private set; }

            public double ConversionRecurringRateApprox { get; private set; }
            public double ConversionRecurringRateDeviation { get; private set; }

            public double ConversionEveryRateApprox { get; private set; }
            public double ConversionEveryRateDeviation { get; private set; }

            public Random Random { get; private set; }


            public TestData(Random random)
            {
                Random = random;

                // Deviation is a tenth of the average with integer division, so 37 gives 3.
                VisitFirstApprox = Random.Next(VISITORS_PER_DAY_LOWER, VISITORS_PER_DAY_UPPER);
                VisitFirstDeviation = VisitFirstApprox / 10;

                // With 37 first visits this draws from 111 to 221; an average of 150 then gets a
                // deviation of 15.
                VisitReturnApprox = Random.Next(VisitFirstApprox * VISITS_PER_VISITOR_LOWER, VisitFirstApprox * VISITS_PER_VISITOR_UPPER);
                VisitReturnDeviation = VisitReturnApprox / 10;

                ConversionFirstRateApprox = Random.Next(CONVERSION_RATE_LOWER, CONVERSION_RATE_UPPER);
                // Rate deviations are an eighth of the rate, so 16 gives 2.0.
                ConversionFirstRateDeviation = ConversionFirstRateApprox / 8d;

                // A random fraction of the first-visit rate, so it lies between 0 and that rate;
                // for example, 16 × 0.5 = 8.
                ConversionRecurringRateApprox = ConversionFirstRateApprox * Random.NextDouble();
                ConversionRecurringRateDeviation = ConversionRecurringRateApprox / 8d;

                // At least first plus recurring, with up to one more recurring share on top: 16 +
                // 8 + 8 × 0.25 = 26.
                ConversionEveryRateApprox = ConversionFirstRateApprox + ConversionRecurringRateApprox + ConversionRecurringRateApprox * Random.NextDouble();
                ConversionEveryRateDeviation = ConversionEveryRateApprox / 7d;
            }
        }


        /// <summary>
        /// Random data container for AB test variant.
        /// </summary>
        private class VariantData
        {
            private readonly Random mRandom;

            public int VisitFirstApprox { get; private set; }
            public int VisitFirstDeviation { get; private set; }

            public int VisitReturnApprox { get; private set; }
            public int VisitReturnDeviation { get; private set; }

            public double ConversionFirstRateApprox { get; private set; }
            public double ConversionFirstRateDeviation { get; private set; }

            public double ConversionRecurringRateApprox { get; private set; }
            public double ConversionRecurringRateDeviation { get; private set; }

            public double ConversionEveryRateApprox { get; private set; }
            public double ConversionEveryRateDeviation { get; private set; }


            public VariantData(TestData testData)
            {
                // Reuses the generator's Random through TestData, so draws continue the shared
                // sequence.
                mRandom = testData.Random;

                // Picked within the test average plus or minus its deviation, upper bound
                // exclusive: 37 with deviation 3 gives 34 to 39. The variant's own deviation is
                // again a tenth.
                VisitFirstApprox = mRandom.Next(testData.VisitFirstApprox - testData.VisitFirstDeviation, testData.VisitFirstApprox + testData.VisitFirstDeviation);
                VisitFirstDeviation = VisitFirstApprox / 10;

                VisitReturnApprox = mRandom.Next(testData.VisitReturnApprox - testData.VisitReturnDeviation, testData.VisitReturnApprox + testData.VisitReturnDeviation);
                VisitReturnDeviation = VisitReturnApprox / 10;

                // Each variant rate is drawn uniformly within the test rate plus or minus its
                // deviation, then takes an eighth of itself as the deviation for daily draws.
                ConversionFirstRateApprox = GetConversionRate(testData.ConversionFirstRateApprox, testData.ConversionFirstRateDeviation);
                ConversionFirstRateDeviation = ConversionFirstRateApprox / 8d;

                ConversionRecurringRateApprox = GetConversionRate(testData.ConversionRecurringRateApprox, testData.ConversionRecurringRateDeviation);
                ConversionRecurringRateDeviation = ConversionRecurringRateApprox / 8d;

                ConversionEveryRateApprox = GetConversionRate(testData.ConversionEveryRateApprox, testData.ConversionEveryRateDeviation);
                ConversionEveryRateDeviation = ConversionEveryRateApprox / 8d;
            }

            /// <summary>
            /// Same uniform draw as the generator's GetConversionRate, but using the Random taken
            /// from TestData.
            /// </summary>
            private double GetConversionRate(double conversionRateApprox, double conversionRateDeviation)
            {
                double lower = conversionRateApprox - conversionRateDeviation;
                double upper = conversionRateApprox + conversionRateDeviation;

                return lower + (upper - lower) * mRandom.NextDouble();
            }
        }

        #endregion
    }
}
