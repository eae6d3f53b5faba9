/*
 * Lists the recruitment ad tiers, from Small Flyer at cost 30 up to TV Ad at cost 300; each step
 * up raises cost, average quality, duration and response count together.
 */
namespace Assets.Scripts.Config
{
    public static class RecruitmentConfig
    {
        /// <summary>
        /// Ordered by ascending cost; the array is public and writable, so any caller can replace
        /// its elements.
        /// </summary>
        public static RecruitmentAdConfig[] AdConfig = new RecruitmentAdConfig[] {
        new RecruitmentAdConfig
        {
            Name = "Small Flyer",
            Cost = 30,
            AverageQuality = 30,
            Duration = 10,
            ResponseCount = 8,
        },
        new RecruitmentAdConfig
        {
            Name = "Poster",
            Cost = 80,
            AverageQuality = 40,
            Duration = 14,
            ResponseCount = 12,
        },
        new RecruitmentAdConfig
        {
            Name = "Billboard",
            Cost = 150,
            AverageQuality = 50,
            Duration = 18,
            ResponseCount = 16,
        },
        new RecruitmentAdConfig
        {
            Name = "TV Ad",
            Cost = 300,
            AverageQuality = 65,
            Duration = 20,
            ResponseCount = 20,
        },
        };
    }

    /// <summary>
    /// Plain settable data for one ad tier, filled through object initializers.
    /// </summary>
    public class RecruitmentAdConfig
    {
        public string Name { get; set; }
        public int Duration { get; set; }
        public int AverageQuality { get; set; }
        public int Cost { get; set; }
        public int ResponseCount { get; set; }
    }
}
