namespace FyberPlugin
{
    /// <summary>
    /// Ethnicity enumeration.
    /// This enumeration defines the different available options that can be used for setting the ethnicity tag.
    /// </summary>
    public enum UserEthnicity {
        /// <summary>asian/Asian</summary>
        asian,
        /// <summary>black/Black/African-American</summary>
        black,
        /// <summary>hispanic/Hispanic</summary>
        hispanic,
        /// <summary>indian/Indian</summary>
        indian,
        /// <summary>middle_eastern/Middle Eastern</summary>
        middle_eastern,
        /// <summary>native_american/Native American</summary>
        native_american,
        /// <summary>pacific_islander/Pacific Islander</summary>
        pacific_islander,
        /// <summary>white/White/Caucasian</summary>
        white,
        /// <summary>other/Other</summary>
        other,
    };

    /// <summary>
    /// Education enumeration.
    /// This enumeration defines the different available options that can be used for setting the education tag.
    /// </summary>
    public enum UserEducation {
        /// <summary>other/Other</summary>
        other,
        /// <summary>none/None</summary>
        none,
        /// <summary>high_school/High School Diploma</summary>
        high_school,
        /// <summary>in_college/In College</summary>
        in_college,
        /// <summary>some_college/Some College</summary>
        some_college,
        /// <summary>associates/Associate's</summary>
        associates,
        /// <summary>bachelors/Bachelor's Degree</summary>
        bachelors,
        /// <summary>masters/Master's Degree</summary>
        masters,
        /// <summary>doctorate/Doctorate</summary>
        doctorate,
    };

    /// <summary>
    /// Marital status enumeration.
    /// This enumeration defines the different available options that can be used for setting the marital status tag.
    /// </summary>
    public enum UserMaritalStatus {
        /// <summary>single/Single</summary>
        single,
        /// <summary>relationship/In a relationship</summary>
        relationship,
        /// <summary>married/Married</summary>
        married,
        /// <summary>divorced/Divorced</summary>
        divorced,
        /// <summary>engaged/Engaged</summary>
        engaged,
    };

    /// <summary>
    /// Sexual Orientation enumeration.
    /// This enumeration defines the different available options that can be used for setting the sexual orientation tag.
    /// </summary>
    public enum UserSexualOrientation {
        /// <summary>straight/Straight</summary>
        straight,
        /// <summary>bisexual/Bisexual</summary>
        bisexual,
        /// <summary>gay/Gay</summary>
        gay,
        /// <summary>unknown/Unknown</summary>
        unknown,
    };

    /// <summary>
    /// Gender enumeration.
    /// This enumeration defines the different available options that can be used for setting the gender tag.
    /// </summary>
    public enum UserGender {
        /// <summary>male/Male</summary>
        male,
        /// <summary>female/Female</summary>
        female,
        /// <summary>other/Other</summary>
        other,
    };

    /// <summary>
    /// Connection type enumeration.
    /// This enumeration defines the different available options that can be used for setting the connection type tag.
    /// </summary>
    public enum UserConnection {
        /// <summary>Wifi</summary>
        wifi,
        /// <summary>3G</summary>
        three_g,
    }
}
