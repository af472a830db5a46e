// Scene cap1game1: FindRooms. A room button (btn_room_N) shows a text naming its room N; the rooms
// are kitchen, bedroom, bathroom and hall.
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void FindRooms()
    {
        string[] names = { "kitchen", "bedroom", "bathroom", "hall" };
        var game = Obj("find rooms").AddComponent<FindRooms>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        // Twelve voice clips, voice1 to voice12, three for each of the four rooms.
        game.voicesFX = Clips("voice", 3 * names.Length);
        game.goodEffectPrefab = Effect("sparkles");
        game.relistenButton = Clickable("relisten", null, 8, -4);
        game.buttons = new GameObject[names.Length];
        game.rooms = new GameObject[names.Length];
        game.furnishedRooms = new GameObject[names.Length];
        game.roomTexts = new ObjectSequence[names.Length];
        GameObject texts = Obj("texts", null, 0, 4);
        for (int i = 0; i < names.Length; i++)
        {
            // Buttons sit in a row at y -4: x -3, -1, 1 and 3 for i from 0 to 3.
            GameObject button = game.buttons[i] = Clickable("btn_room_" + i, null, 2 * i - 3, -4);
            Obj("label", button);
            Obj("done", button, 0, 0, false);
            var highlight = button.AddComponent<ButtonController>();
            highlight.selectObject = Obj("selected", button, 0, 0, false);

            // A 2 x 2 grid: i % 2 picks x -2 or 2 and i / 2 picks y 2 or -1, so kitchen is at (-2,
            // 2) and hall at (2, -1).
            game.rooms[i] = Clickable(names[i], null, 4 * (i % 2) - 2, 2 - 3 * (i / 2));
            game.furnishedRooms[i] = Obj("furniture", game.rooms[i], 0, 0, false);

            // Each room's text starts hidden under texts at (0, 4) and holds three clue children,
            // which exist before its ObjectSequence is added.
            GameObject text = Obj("text" + i, texts, 0, 0, false);
            for (int t = 1; t <= 3; t++) Obj(names[i] + " clue " + t, text);
            game.roomTexts[i] = text.AddComponent<ObjectSequence>();
        }
    }
}
