-- The intro story's controller: End closes the story, called when the animation ends or the player skips it.
StoryAnimationCtrl = { ended = 0 }

function StoryAnimationCtrl.End()
    StoryAnimationCtrl.ended = StoryAnimationCtrl.ended + 1
end
