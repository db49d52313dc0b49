namespace A
{
    /// <summary>
    /// Handler for JI.DayTimeChanged; JI passes the day phase it has just moved to.
    /// </summary>
    public delegate void PQ(EDayTime dayTime);
}
