-- The script side of the game manager: called by the C# GameManager once the Lua code is loaded.
GameManager = {}

-- The controllers the C# side calls.
require "Controller/StoryAnimationCtrl"
require "Controller/CtrlManager"
require "Logic/UIHelper"

-- The shared panels to load from View/Shared/<name>Panel.lua, as multiple values; none ship.
function GameManager.LuaScriptPanel()
end

-- Start-up is done; the login scene opens next.
function GameManager.OnInitOK()
    GameManager.initOK = true
end
