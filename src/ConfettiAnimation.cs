/*
 * Spawns a burst of UI confetti and moves it with a simple physics step. RunAnimation reads the
 * canvas scale, destroys the previous burst and then instantiates `ammount` prefabs, spread across
 * the spawn rectangles, each with a random launch angle, speed, spin and color. FixedUpdate then
 * moves every piece each physics step with quadratic drag, constant downward gravity and spin. The
 * displacement is scaled by the canvas scale so the motion looks alike on differently sized
 * canvases. The particle list stays null until the first RunAnimation, so FixedUpdate does nothing
 * before then, and pieces are only destroyed by the next RunAnimation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConfettiAnimation : MonoBehaviour {

    [SerializeField]
    private float startSpeed = 100;

    [SerializeField]
    private float startSpeedRandomFactor = 0.5f;

    [SerializeField]
    private float startRotationSpeed = 10;

    [SerializeField]
    private float rotationSpeedRandomFactor = 0.5f;

    [SerializeField]
    private float dragFactor = 0.01f;

    [SerializeField]
    private float gravity = 10;

    [SerializeField]
    private int ammount;

    [SerializeField]
    private float angleRange;

    [SerializeField]
    private SpawnRect[] spawnRects;

    [SerializeField]
    private GameObject[] prefabs;

    [SerializeField]
    private Color[] colors;

    private List<ConfettiParticle> particles;
    private float scaleFactor;

    private void FixedUpdate() {
        if(particles != null) {
            foreach(var p in particles) {
                // Drag opposes the velocity with a size proportional to speed squared: at speed
                // 100, dragFactor 0.01 and a 0.02 s step, the speed drops by 100²·0.02·0.01 = 2.
                p.velocity -= p.velocity.normalized * Mathf.Pow(p.velocity.magnitude, 2) * Time.deltaTime * dragFactor;
                p.velocity -= new Vector2(0, 1) * gravity * Time.deltaTime;
                // Velocity is kept in canvas-independent units and converted to world movement by
                // multiplying with scaleFactor.
                p.transform.position = (Vector2)p.transform.position + p.velocity * Time.deltaTime * scaleFactor;
                p.transform.Rotate(p.rotationSpeed * Time.deltaTime);
            }
        }
    }

    public void RunAnimation() {
        // Only FixedUpdate uses scaleFactor, and it is refreshed on each run in case the canvas
        // scale changed.
        scaleFactor = this.GetComponentInParent<Canvas>().transform.lossyScale.x;
        // ClearParticles runs first because it creates the empty list that CreateParticles adds
        // to.
        ClearParticles();
        CreateParticles();
    }

    private void CreateParticles() {
        for(var i = 0; i < ammount; i++) {
            var pf = prefabs.RandomElement();
            var go = Instantiate(pf, this.transform);
            var particle = new ConfettiParticle();
            particle.transform = go.transform;
            particle.transform.SetParent(this.transform);
            // Particles are split into consecutive blocks, one per rect. With ammount 10 and 3
            // rects each block holds 3, so indices 0–2 use rect 0, 3–5 rect 1 and 6–8 rect 2,
            // while index 9 gives 3 and is clamped to rect 2. Max(1, …) keeps the divisor non-zero
            // when there are fewer particles than rects.
            var partsPerSpawnRect = Mathf.Max(1, ammount / spawnRects.Length);
            var srIndex = i / partsPerSpawnRect;
            var spawnRect = spawnRects[Mathf.Clamp(srIndex, 0, spawnRects.Length - 1)];
            go.transform.position = spawnRect.GetRandomPosition();
            // Angle is in degrees from straight up; sin gives x and cos gives y, so 0 points up
            // and positive values tilt right.
            var angle = Random.Range(-angleRange / 2, angleRange / 2);
            particle.velocity = new Vector2(Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad));
            particle.velocity *= startSpeed * Random.Range(1.0f - startSpeedRandomFactor, 1.0f + startSpeedRandomFactor);
            // Each axis component lies in [0, 1], so the spin on every axis is non-negative before
            // scaling.
            particle.rotationSpeed = new Vector3(Random.value, Random.value, Random.value);
            particle.rotationSpeed *= startRotationSpeed * Random.Range(1.0f - rotationSpeedRandomFactor, 1.0f + rotationSpeedRandomFactor);
            particle.transform.GetComponent<Image>().color = colors.RandomElement();
            particle.transform.localScale = pf.transform.localScale;
            particles.Add(particle);
        }
    }

    private void ClearParticles() {
        if(particles != null) {
            foreach(var particle in particles) {
                Destroy(particle.transform.gameObject);
            }
        }
        particles = new List<ConfettiParticle>();
    }

    /// <summary>
    /// Per-piece state that FixedUpdate advances.
    /// </summary>
    private class ConfettiParticle {
        public Transform transform;
        public Vector2 velocity;
        public Vector3 rotationSpeed;
    }

    [System.Serializable]
    private class SpawnRect {
        public Transform leftPointUp;
        public Transform leftPointDown;
        public Transform rightPointUp;
        public Transform rightPointDown;

        /// <summary>
        /// Bilinear interpolation over the four corner points: lr.x picks matching points on the
        /// top and bottom edges, and lr.y blends between them, so the corners need not form an
        /// axis-aligned rectangle.
        /// </summary>
        public Vector2 GetRandomPosition() {
            var lr = new Vector2(Random.value, Random.value);
            var up = Vector2.Lerp(leftPointUp.position, rightPointUp.position, lr.x);
            var down = Vector2.Lerp(leftPointDown.position, rightPointDown.position, lr.x);
            return Vector2.Lerp(down, up, lr.y);
        }
    }
}
