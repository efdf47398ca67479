namespace GameAnalyticsSDK{
	/// <summary>
	///  Used for defining the gender of the user.
	/// <para>Depending on SDK this could be included in events as a dimension.</para>
	/// </summary>

	public enum GAGender {
		/// <summary>
		/// Undefined comes first, so the default value of each of these enums is Undefined rather
		/// than a real choice.
		/// </summary>
		Undefined,
		male,
		female
	};
	/// <summary>
	/// Error severity.
	/// </summary>
	public enum GAErrorSeverity {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
	};

    /// Resource flow type.
    /// <summary>
    /// Defines if the resource flow must be defined as a source or a sink.
    /// </summary>

    public enum GAResourceFlowType  {
        /// <summary>
        /// Undefined is zero here too, so an unset flow type is neither Source nor Sink.
        /// </summary>
        Undefined,
        Source,
        Sink
    }

    /// Progresssion status.
    /// <summary>
    /// See <see cref="GAProgression"/> section.
    ///
    /// Used to define the progression status when sending progression events.
    ///
    /// </summary>
    public enum GAProgressionStatus {
        Undefined,
        Start,
        Complete,
        Fail
    }
}
