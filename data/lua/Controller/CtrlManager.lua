-- The controllers' manager: CreateCtrl(area, name, ...) opens a controller; none ship, so the last call is kept
-- in last as its arguments joined by spaces.
CtrlManager = {}

function CtrlManager.CreateCtrl(...)
    local args = { ... }
    for i = 1, select("#", ...) do
        args[i] = tostring(args[i])
    end
    CtrlManager.last = table.concat(args, " ")
end
