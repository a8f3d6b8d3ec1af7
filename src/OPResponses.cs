/*
 * Shapes of the server's JSON replies, which Json.NET fills by matching each key to the public
 * field of that name; a key that a reply leaves out keeps the field at its initial value.
 */
using System.Collections.Generic;

// The OnePlay server's replies, read with Json.NET.

public class ClassGetConfigResponse {
    public string appkey;
}

public class ClassGetEventsResponse {
    /// <summary>
    /// Each list starts empty, so a reply that omits it still gives an empty list rather than null.
    /// </summary>
    public List<EventLite> Current = new List<EventLite>();
    public List<EventLite> ComeUp = new List<EventLite>();
    public List<EventLite> Ended = new List<EventLite>();
}

public class EventLite {
    public long EventId;
    public string EventName;
    /// <summary>
    /// Rank-to-prize pairs, as "1:500,2:200".
    /// </summary>
    public string RulesString;
    public int SubmitedValue;
    public Dictionary<int, int> ListPrizeRule;
}

public class SubmitResponse {
    public string Result;
}

public class QA {
    public string Question;
    public string Answer;
}

public class ClassGetQAResponse {
    public QA[] QA;
}

public class OPRank {
    public int Rank;
    public string PlayerName;
    public int Point;
}

public class ClassGetPalyerRankResponse {
    public OPRank Ranking;
}

public class ClassGetEventRankingResponse {
    public List<OPRank> Ranking;
}
