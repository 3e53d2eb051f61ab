-- Hears the round's state and progress from gameResult.
GameMain = {}

function GameMain.sendStateToLua(state, progress)
    GameMain.state = state
    GameMain.progress = progress
    print("GameMain state " .. state .. ", progress " .. progress)
end
