/*
 * Lists the four insight kinds, with explicit values from 0 to 3.
 */
namespace Vallavan.Graph {

public enum InsightKind {

    Commit = 0,
    EventPublisher = 1,
    Rimd = 2,
    UserAction = 3

}

}
