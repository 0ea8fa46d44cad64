-- UI helpers the C# side calls. ShowRewardBox shows the items received (a list of CommonItem); no box ships,
-- so the list last shown is kept in shown.
UIHelper = {}

function UIHelper.ShowRewardBox(items)
    UIHelper.shown = items
end
