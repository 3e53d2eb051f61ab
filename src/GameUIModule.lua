-- Hears the level's star count from PropManage.
GameUIModule = {}

function GameUIModule.UpdateStarCount(count)
    GameUIModule.starCount = count
    print("GameUIModule star count " .. count)
end
