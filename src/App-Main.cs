namespace wordpass {
}
