/*
 * Drives the body-model scene by command strings and checks how ModelManager responds. The checks
 * cover which of the three models and which acupoints are active, the Animator's poseIndex and
 * value parameters, where the camera comes to rest, how drags and pinches turn and scale the
 * model, and which calls reach Android through Sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BodyModelTests : SceneTest
{
    static ModelManager Models { get { return Find("ModelManager").GetComponent<ModelManager>(); } }

    /// <summary>
    /// The Animator stub keeps every parameter as a float, so this reads poseIndex truncated to an
    /// int.
    /// </summary>
    static int Pose(int model) { return Models.models[model].GetComponent<Animator>().GetInteger("poseIndex"); }

    static GameObject[] Acupoints(ModelManager m) { return m.acupoint0.Concat(m.acupoint1).Concat(m.acupoint2).ToArray(); }

    [Fact]
    public void ChooseModelShowsOnlyItAndHidesTheAcupoints()
    {
        // Parts are lit first, so the later check that no acupoint is active shows that
        // ChooseModel turned them off.
        Run("send ModelManager ShowPart 4", "send ModelManager ChooseModel 1");
        Assert.Equal(new[] { false, true, false }, Models.models.Select(m => m.activeSelf));
        Assert.DoesNotContain(Acupoints(Models), a => a.activeSelf);
        Run("send ModelManager ChooseModelTwoPage 2");
        Assert.True(Models.models[2].activeSelf && !Models.models[1].activeSelf);
        Assert.Equal(100, Pose(2));
    }

    [Fact]
    public void ShowPartLightsItsAcupointsAndBakesTheBody()
    {
        ModelManager m = Models;
        MeshCollider collider = m.models[0].transform.Find("body").GetComponent<MeshCollider>();
        // Kept from before ShowPart. After the 0.3 s wait the collider must hold a different mesh
        // with the same triangles, as a baked copy of the body would have.
        Mesh scene = collider.sharedMesh;
        Run("send ModelManager ShowPart 4a5", "wait 0.3");
        // ShowPart 4a5 lights indices 4, 5, 17 and 18, the same in each of the three acupoint
        // arrays.
        int[] lit = { 4, 5, 17, 18 };
        foreach (GameObject[] points in new[] { m.acupoint0, m.acupoint1, m.acupoint2 })
        {
            Assert.Equal(lit, Enumerable.Range(0, 24).Where(i => points[i].activeSelf));
        }
        Assert.Equal(100, Pose(0));
        Assert.NotSame(scene, collider.sharedMesh);
        Assert.Equal(scene.triangles, collider.sharedMesh.triangles);
        Run("key Space");
        Assert.DoesNotContain(Acupoints(m), a => a.activeSelf);
        Run("send ModelManager ShowPart 6", "send ModelManager InitData");
        Assert.DoesNotContain(Acupoints(m), a => a.activeSelf);
        Assert.Equal(1, Pose(0));
    }

    [Fact]
    public void ShowAcupointLightsItAndMovesTheCameraOntoAPosition()
    {
        ModelManager m = Models;
        Run("send ModelManager ShowAcupoint 3", "wait 2");
        Assert.True(m.acupoint0[3].activeSelf);
        Assert.InRange(m.modelPoseIndex, 1, 4);
        Transform target = m.cameraPos[m.modelPoseIndex].transform;
        Vector3 stop = m.cameraObj.transform.position;
        Assert.True(Vector3.Distance(target.position, stop) < 0.1f && Quaternion.Angle(target.rotation, m.cameraObj.transform.rotation) < 1);
        // A further second with no movement shows the camera has settled rather than passing
        // through the target.
        Run("wait 1");
        Near(stop, m.cameraObj.transform.position);
        Assert.Equal(2, m.models[0].GetComponent<Animator>().GetFloat("value"));
        Run("send ModelManager ShowAcupoint 5");
        Assert.False(m.acupoint0[3].activeSelf);
        Run("send ModelManager HideAcupoint");
        Assert.False(m.acupoint0[5].activeSelf);
    }

    [Fact]
    public void TapOnATouchablePartTellsAndroidWhichPart()
    {
        Run("send ModelManager SetBgState 1", "send ModelManager ShowPart 6", "wait 0.3");
        // Neither the tap at 540 752 nor the short drag starting on the part may report it; only
        // the plain tap at 540 461 below does.
        Run("tap 540 752", "drag 540 461 5 0");
        Assert.DoesNotContain(Host.Lines, line => line.Contains("GetTouchPart"));
        Run("tap 540 461");
        Assert.True(Sent("GetTouchPart(6)"));
        // Cleared so that the next Sent check cannot match the call already logged.
        Host.Lines.Clear();
        Run("send ModelManager HidePart", "tap 540 461");
        Assert.False(Sent("GetTouchPart(6)"));
    }

    [Fact]
    public void PoseStepsEveryTenSecondsOrAtATap()
    {
        // After 7.5 s the pose is 2 and ten seconds later it is 3. A tap 3 s after that, before
        // another ten-second step, gives 2.
        Run("wait 7.5");
        Assert.Equal(2, Pose(0));
        Run("wait 10");
        Assert.Equal(3, Pose(0));
        Run("wait 3", "tap 540 461");
        Assert.Equal(2, Pose(0));
    }

    [Fact]
    public void DragTurnsAndPinchScalesTheModel()
    {
        Transform model = Models.models[0].transform;
        Run("drag 540 461 10 0");
        // A drag of 10 along x turns the model 5 degrees the other way, which is 355 in
        // eulerAngles' 0 to 360 range.
        Assert.Equal(355, model.eulerAngles.y, 2);
        Run("pinch 100 300");
        Near(new Vector3(1.2f, 1.2f, 1.2f), model.localScale);
        Run("pinch 100 600");
        Near(new Vector3(1.2f, 1.2f, 1.2f), model.localScale);
    }

    [Fact]
    public void QuitUnityEndsThePlayer()
    {
        Assert.True(Commands.Run("send ModelManager SetTestFunctionEnable 1"));
        Assert.False(Commands.Run("send ModelManager QuitUnity"));
    }
}
