// Stand-in for Cinema Director's CinemaDirector.CutsceneItemGenre: the kinds of track a cutscene item goes on.
namespace CinemaDirector
{
    public enum CutsceneItemGenre
    {
        ActorItem,
    }
}
