-- Functions the game asks Lua for (LuaScriptMgr.FuncMgr).

-- Photon identity "name-version": only players of one version meet in a room.
function GetPhotonIdentity()
    return "pvp-1"
end
