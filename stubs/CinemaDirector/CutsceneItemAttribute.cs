// Stand-in for Cinema Director's CinemaDirector.CutsceneItemAttribute ([CutsceneItem]): the editor menu entry of a
// cutscene item, kept as plain values.
using System;

namespace CinemaDirector
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CutsceneItemAttribute : Attribute
    {
        public string Category { get; private set; }
        public string Label { get; private set; }
        public CutsceneItemGenre[] Genres { get; private set; }

        public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
        {
            Category = category;
            Label = label;
            Genres = genres;
        }
    }
}
