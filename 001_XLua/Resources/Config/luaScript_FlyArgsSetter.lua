-- Flight tuning applied at run time: FlySystemParamsSetter.ApplyDynamicArgs runs this script, then calls
-- ResetFlyParams with the plane's FlyController.
function ResetFlyParams(flyController)
    local params = flyController.flyParams
    params.planeMaxSpeed = 250
    params.sensitivity = 1.2
    flyController.agility = 40
    return 0
end
